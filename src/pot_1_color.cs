/*
 * Tints this object's Image once, on start, from player_status.board_status: 1 gives green, 2
 * yellow, 3 blue and 4 red. Any other value leaves the color unchanged, and later changes to
 * board_status do not retint it.
 */
using UnityEngine;
using UnityEngine.UI;

public class pot_1_color : MonoBehaviour {
	private Color blue, green, red,yellow;

	void Start()
	{
		
		// Each channel is divided by 255 to fit Unity's 0–1 range, so 47 becomes about 0.18.
		blue = new Color(47f / 255f, 155f / 255f, 207f / 255f, 255f / 255f);
		red = new Color (252f/255f , 71f/255f, 71f/255f, 255f/255f);
		yellow = new Color(255f /255f , 222f/255f, 67f/255f, 255f/255f);

        if (player_status.board_status == 1)
        {
            gameObject.GetComponent<Image>().color = Color.green;
        }
        if (player_status.board_status == 2)
        {
            gameObject.GetComponent<Image>().color = yellow;
        }
        if (player_status.board_status == 3)
        {
            gameObject.GetComponent<Image>().color = blue;
        }
        if (player_status.board_status == 4)
        {
            gameObject.GetComponent<Image>().color = red;
        }
        



	}
}
