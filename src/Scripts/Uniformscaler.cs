using UnityEngine;

public class Uniformscaler : MonoBehaviour
{
    public GameObject TestingPrefab;
    /// <summary>
    /// Cube rounds seeded keys to tenths. A step below 0.05 repeats a key, and Start throws.
    /// </summary>
    public float distance;      //Controls how distant cube memories are taken. It is smart to keep this to order of decimals such as 0.1 1 strange rounding issues with memory system

    void Start()
    {

    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))       //Quit the game with Escape
        {
            Application.Quit();
        }
    }
}
