/*
 * Tints this Image once on start from board_status, using pot_1_color's order shifted by one
 * place: 1 gives yellow, 2 blue, 3 red and 4 green. Other values leave the color unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class pot_2_color : MonoBehaviour {
	private Color blue, green, red,yellow;

	void Start()
	{
		
		blue = new Color(47f / 255f, 155f / 255f, 207f / 255f, 255f / 255f);
		red = new Color (252f/255f , 71f/255f, 71f/255f, 255f/255f);
		yellow = new Color(255f /255f , 222f/255f, 67f/255f, 255f/255f);

		if (player_status.board_status == 1 )
		{
			gameObject.GetComponent<Image> ().color =yellow;
		}
		if (player_status.board_status == 2 )
		{
			gameObject.GetComponent<Image> ().color =blue ;
		}
		if (player_status.board_status == 3 )
		{
			gameObject.GetComponent<Image> ().color = red ;
		}
		if (player_status.board_status == 4 )
		{
			gameObject.GetComponent<Image> ().color = Color.green;
		}
	}

}
