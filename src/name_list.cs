/*
 * Fills a static table of 101 display names when the component starts, so any script can read them
 * through name_list.nam_listt.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class name_list : MonoBehaviour
{
    /// <summary>
    /// Shared by every instance and null until some name_list Start has run; indexing it before
    /// then throws a NullReferenceException.
    /// </summary>
    public static string[] nam_listt;

    // Start is called before the first frame update
    void Start()
    {
        // Each Start creates a new array, so a second name_list object replaces the table rather
        // than adding to it. Valid indexes are 0 to 100, so a pick over the whole table is
        // Random.Range(0, 101), since the int overload excludes 101.
        nam_listt = new string[101];
        nam_listt[0] = "Viraaj";
        nam_listt[1] = "Bhavya";
        nam_listt[2] = "Tia";
        nam_listt[3] = "Kiran";
        nam_listt[4] = "Priyan";
        nam_listt[5] = "Razan";
        nam_listt[6] = "Ishfaq";
        nam_listt[7] = "Jaydon";
        nam_listt[8] = "Zayb";
        nam_listt[9] = "Barkat";
        nam_listt[10] = "Sonu";
        nam_listt[11] = "Minnah";
        nam_listt[12] = "Mrinal";
        nam_listt[13] = "Tahani";
        nam_listt[14] = "Adrisa";
        nam_listt[15] = "Archan";
        nam_listt[16] = "Sanchi";
        nam_listt[17] = "Nasim";
        nam_listt[18] = "Vasugi";
        nam_listt[19] = "Mukhtar";
        nam_listt[20] = "Kundan";
        nam_listt[21] = "Alak";
        nam_listt[22] = "Ketul";
        nam_listt[23] = "Ahana";
        nam_listt[24] = "Sutapa";
        // Casing varies across entries, some lower case and some all capitals, and nothing here
        // normalises it.
        nam_listt[25] = "akash";
        nam_listt[26] = "Abdul";
        nam_listt[27] = "Rahaman";
        nam_listt[28] = "Sontu";
        nam_listt[29] = "Rakesh";
        nam_listt[30] = "Debarati";
        nam_listt[31] = "vedya";
        nam_listt[32] = "Praditya";
        nam_listt[33] = "Dhani";
        nam_listt[34] = "Kamal";
        nam_listt[35] = "shahrukh";
        nam_listt[36] = "Amulya";
        nam_listt[37] = "Sheetal";
        nam_listt[38] = "Tasha";
        nam_listt[39] = "Molly";
        nam_listt[40] = "Parbhu";
        nam_listt[41] = "Awsaf";
        nam_listt[42] = "Pawan";
        nam_listt[43] = "pothi";
        nam_listt[44] = "Prakash";
        nam_listt[45] = "rajesh";
        nam_listt[46] = "Md";
        nam_listt[47] = "Sudha";
        nam_listt[48] = "Vasant";
        nam_listt[49] = "Latha";
        nam_listt[50] = "Anita";
        nam_listt[51] = "Renuka";
        nam_listt[52] = "Bhairavi";
        nam_listt[53] = "Rita";
        nam_listt[54] = "ABHAY";
        nam_listt[55] = "ADITYA";
        nam_listt[56] = "AGNIMUKHA";
        nam_listt[57] = "AHSAN";
        nam_listt[58] = "AJAY";
        nam_listt[59] = "AJEET";
        nam_listt[60] = "AJIT";
        nam_listt[61] = "AJITH";
        nam_listt[62] = "AKANKSHA";
        nam_listt[63] = "AKBAR";
        nam_listt[64] = "AKHIL";
        nam_listt[65] = "AKIL";
        nam_listt[66] = "AMAR";
        nam_listt[67] = "AMIT";
        nam_listt[68] = "AMRIT";
        nam_listt[69] = "ANAND";
        nam_listt[70] = "ANANTA";
        nam_listt[71] = "ANANTH";
        nam_listt[72] = "ANANTHA";
        nam_listt[73] = "ANIL";
        nam_listt[74] = "ANIRUDDHA";
        nam_listt[75] = "ANISH";
        nam_listt[76] = "ANKUR";
        nam_listt[77] = "ANUJ";
        nam_listt[78] = "ANUPAM";
        nam_listt[79] = "ARAVINDA";
        nam_listt[80] = "ARJUN";
        nam_listt[81] = "ARJUNA";
        nam_listt[82] = "ARUN";
        nam_listt[83] = "ARUNA";
        nam_listt[84] = "ASEEM";
        nam_listt[85] = "ASHOK";
        nam_listt[86] = "ASHOKA";
        nam_listt[87] = "AURANGZEB";
        nam_listt[88] = "BAHADUR";
        nam_listt[89] = "BALA";
        nam_listt[90] = "BALADEVA";
        nam_listt[91] = "BALARAMA";
        nam_listt[92] = "BALDEV";
        nam_listt[93] = "BASANT";
        nam_listt[94] = "BHARATA";
        nam_listt[95] = "BIJAY";
        nam_listt[96] = "BIJOY";
        nam_listt[97] = "BRAHMA";
        nam_listt[98] = "BRIJESH";
        nam_listt[99] = "CHAND";
        // Index 100 is the last slot, so the 101-element array is filled with no null entries.
        nam_listt[100] = "CHANDAN";
    }


}
