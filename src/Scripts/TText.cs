using UnityEngine;
using UnityEngine.UI;

public class TText : MonoBehaviour
{
    GameObject player;      //Get player
    Text text;              //Gets the text component of this object


    void Start()
    {
        text = GetComponent<Text>();    //Set Text component to variable

        player = GameObject.FindGameObjectWithTag("Player");

    }

    void Update()
    {
        int t1 = Mathf.RoundToInt(player.transform.position.x);     //Get Player position, round it to whole number
        float t2 = Mathf.Round(player.transform.position.x * 10f) / 10f;        //Get player position, Round to 1 decimal

        if (t2.ToString().Length - t1.ToString().Length == 0)       //If the player has no decimal places, show it as "t = [Whole number].0"
        {
            text.text = "T = " + t1.ToString() + ".0";
        }
        else
        {
            text.text = "T = " + t2.ToString();     //Otherwise, if there are decimal places, show it normally 
        }

    }
}
