/*
 * A persistent scene object that activates Google Play Games, signs the local user in at startup,
 * and opens the leaderboard or achievements UI on request. After a successful sign-in through
 * LogIn, it reports each locally stored score. Scores are read from PlayerPrefs under the keys in
 * GameTable.LocalGameScore and sent to the leaderboard at the same index in GameTable.RankingId.
 */
using UnityEngine;

public class SceneController : MonoBehaviour
{
    protected static SceneController instance;
    public static GameFeatUnity _gameFeat;

    public static SceneController Instance
    {
        get
        {
            // Looked up lazily; if no instance exists in the scene, an error is logged and null is
            // returned.
            if (SceneController.instance == null)
            {
                SceneController.instance = (SceneController)FindObjectOfType(typeof(SceneController));
                if (SceneController.instance == null)
                {
                    Debug.LogError("SceneController Instance Error");
                }
            }
            return SceneController.instance;
        }
    }

    public void Awake()
    {
        GooglePlayGames.PlayGamesPlatform.Activate();
        // The result here is only logged and does not set PlayerStatus.LogIn.
        UnityEngine.Social.localUser
            .Authenticate(success => {
                UnityEngine.Debug.Log("login: " + success);
            });
        DontDestroyOnLoad(gameObject);
        _gameFeat = new GameFeatUnity();
    }
    /// <summary>
    /// A type of 1 opens the leaderboard and 2 opens achievements; any other value only signs in.
    /// </summary>
    public void LogIn(int type)
    {
        if (!PlayerStatus.LogIn)
        {
            UnityEngine.Social.localUser.Authenticate(success => {
                if (success)
                {
                    if (type == 1)
                    {
                        UnityEngine.Social.ShowLeaderboardUI();
                    }
                    else if (type == 2)
                    {
                        UnityEngine.Social.ShowAchievementsUI();
                    }
                    PlayerStatus.LogIn = true;
                    sendDate();
                }
                else
                {
                    PlayerStatus.LogIn = false;
                }
            });
        }
        else
        {
            if (type == 1)
            {
                UnityEngine.Social.ShowLeaderboardUI();
            }
            else if (type == 2)
            {
                UnityEngine.Social.ShowAchievementsUI();
            }
        }
    }

    void sendDate()
    {
        // RankingId must be at least as long as LocalGameScore, or indexing fails.
        for (int i = 0; i < GameTable.LocalGameScore.Length; i++)
        {
            var score = PlayerPrefs.GetInt(GameTable.LocalGameScore[i], 0);
            UnityEngine.Social.ReportScore(score, GameTable.RankingId[i], success => {
                
            });
        }
    }

    public void sendScore(int id)
    {
        // id must be a valid index into both arrays; a missing key reports 0.
        var score = PlayerPrefs.GetInt(GameTable.LocalGameScore[id], 0);
        UnityEngine.Social.ReportScore(score, GameTable.RankingId[id], success => {

        });
    }
}
