/*
 * Keeps a score for each side and writes it to that side's text label.
 */
using UnityEngine;
using TMPro;

public class ScoreCounter : MonoBehaviour
{
    [SerializeField] private TMP_Text leftScore;
    [SerializeField] private TMP_Text rightScore;

    private int scoreLeft = 0;
    private int scoreRight = 0;

    /// <summary>
    /// True adds a point to the left score and false adds one to the right. Each call adds exactly
    /// one point.
    /// </summary>
    public void addScore(bool leftOrRight)
    {
        if (leftOrRight)
        {
            scoreLeft += 1;
            leftScore.text = scoreLeft.ToString();
        }

        else
        {
            scoreRight += 1;
            rightScore.text = scoreRight.ToString();
        }
        
    }


}
