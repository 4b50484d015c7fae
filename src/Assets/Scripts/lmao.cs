/*
 * Runs a 15-second target round. StartGame sets a deadline, and Update shows the time left and
 * counts until it passes. It then shows accuracy and score and shows Star again.
 */
using UnityEngine;
using UnityEngine.UI;

public class lmao : MonoBehaviour
{
    public GameObject Star;
    public Text Timer;
    public float timeleft;
    public bool timing;
    public int boxhit;
    public float totalbullets;
    float accuracy;

    void Start()
    {
        boxhit = 0;
        totalbullets = 0;
    }

    void Update()
    {
        // timeleft holds an absolute deadline in Time.time, so the remaining time is the
        // difference.
        if (timing && ((timeleft - Time.time) > 0))
        {
            Timer.text = (timeleft - Time.time).ToString() + "\n Boxes hit: " + boxhit +"\n Bullets used:"+ totalbullets;   
        } else
        {
            timing = false;
            if (boxhit != 0 && totalbullets != 0)
            {
                // boxhit is converted to float because totalbullets is a float; for example, 12
                // hits from 20 bullets gives 0.6, shown as 60% with a score of 720.
                accuracy = boxhit / totalbullets;

                Timer.text = "0.0000" + "\n Boxes hit: " + boxhit + "\n Bullets used:" + totalbullets + "\n Accuracy: " + (accuracy * 100) +  "% \n Score: (Accuracy * boxes hit) = " + ((accuracy * 100) * boxhit);
            }
            Star.SetActive(true);
        }
    }

    public void StartGame()
    {
        Debug.Log("lmap");
        Star.SetActive(false);
        timeleft = Time.time + 15;
        timing = true;
        boxhit = 0;
        totalbullets = 0;
    }
}
