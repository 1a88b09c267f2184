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
        int wholeTime = Mathf.RoundToInt(player.transform.position.x);     //Get Player position, round it to whole number
        float roundedTime = Mathf.Round(player.transform.position.x * 10f) / 10f;        //Get player position, Round to 1 decimal

        // Equal string lengths mean the rounded value printed with no decimal part. Example: x
        // 3.04 shows T = 3.0, and x 3.26 shows T = 3.3. ToString uses the current culture's
        // separator.
        if (roundedTime.ToString().Length - wholeTime.ToString().Length == 0)       //If the player has no decimal places, show it as "t = [Whole number].0"
        {
            text.text = "T = " + wholeTime.ToString() + ".0";
        }
        else
        {
            text.text = "T = " + roundedTime.ToString();     //Otherwise, if there are decimal places, show it normally 
        }

    }
}
