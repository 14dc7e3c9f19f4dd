/*
 * Fills in the game-over screen. It first stores the score as the new best if it is higher, then
 * shows the score and best, increments the saved ad counter and sometimes shows an ad.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameOverScreen : MonoBehaviour
{
    public Text m_ScoreText;
    public Text m_HighScoreText;
    public GameObject[] m_ImgNewObjs;
    private bool m_IsNewHighScore;
    public void Init()
    {
        CheckForNewHighScore();
        AvGameServices.SubmitScore(DataContainer.Instance.PlayerScore);
        m_ScoreText.text = DataContainer.Instance.PlayerScore.ToString();
        m_HighScoreText.text = DataContainer.Instance.PlayerHighScore.ToString();
        int l_AdCount = DataContainer.Instance.AdCount;
        l_AdCount++;
        DataContainer.Instance.AdCount = l_AdCount;
        if (Advertisement.IsReady())
        {
            // Integer Random.Range excludes 10, so the values run from 1 to 9. Only 5 passes the
            // modulo check, so an ad shows on about one game over in nine when one is ready.
            int l_ran = Random.Range(1, 10);
            if (l_ran % 5 == 0)
            {
                Debug.Log("Showing ad");
                Advertisement.Show();
            }
        }
    }
    private void CheckForNewHighScore()
    {
        if (DataContainer.Instance.PlayerScore > DataContainer.Instance.PlayerHighScore)
        {
            m_IsNewHighScore = true;
            DataContainer.Instance.PlayerHighScore = DataContainer.Instance.PlayerScore;
            AvGameServices.SubmitScore(DataContainer.Instance.PlayerScore);
        }
        else
        {
            m_IsNewHighScore = false;
        }
        // Every marker follows the same flag, so all show or hide together.
        for (int index = 0; index < m_ImgNewObjs.Length; index++)
        {
            m_ImgNewObjs[index].SetActive(m_IsNewHighScore);
        }
    }
}
