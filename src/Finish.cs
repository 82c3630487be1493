/*
 * Runs a two-player race: it respawns a player who falls below y = 0. When a player tagged Player1
 * or Player2 enters this trigger, it freezes time, disables the other player's camera and shows a
 * winner message. Space then loads the splash scene.
 */
using UnityEngine;

public class Finish : MonoBehaviour
{
    public Player mPlayer1;
    public Player mPlayer2;

    private bool mGameComplete;

    private int mTextHeightDiff;

    // Use this for initialization
    void Start()
    {
        mTextHeightDiff = 0;
        // Time.timeScale is global and is not reset by a scene load, so a frozen game from a
        // previous win is restarted here.
        Time.timeScale = 1.0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        // Update still runs while timeScale is zero, so this key check works while the game is
        // frozen after a win.
        if (Input.GetKeyDown(KeyCode.Space)
            && mGameComplete)
        {
            Application.LoadLevel("splash");
        }

        // Dropping below y = 0 counts as falling off, and the player returns to its start
        // position.
        if (mPlayer1.transform.position.y < 0)
        {
            mPlayer1.Reset();
        }

        if (mPlayer2.transform.position.y < 0)
        {
            mPlayer2.Reset();
        }
    }

    void OnTriggerEnter(Collider otherObj)
    {
        var playerTag = otherObj.tag;
        // Colliders with any other tag are ignored.
        if (playerTag == "Player1" ||
            playerTag == "Player2")
        {
            mGameComplete = true;

            // time stop
            Time.timeScale = 0;

            if (playerTag == "Player1")
            {
                // Player1 won, so only Player1's camera stays on, and the message moves 100 pixels
                // down.
                mPlayer2.mCamera.enabled = false;

                mTextHeightDiff = 100;
            }
            else if (playerTag == "Player2")
            {
                mPlayer1.mCamera.enabled = false;

                mTextHeightDiff = -100;
            }
        }
    }

    void OnGUI()
    {
        if (mGameComplete)
        {//ゲームクリア時の文
            GUI.Label(new Rect(
                Screen.width / 2 - 100, 
                Screen.height / 2 + mTextHeightDiff,
                300,
                200),
                                      "You're the winner! Press space to continue.");
        }
    }

    /// <summary>
    /// Clears the win state, respawns both players and restarts time.
    /// </summary>
    void Reset()
    {
        mTextHeightDiff = 0;
        mGameComplete = false;

        mPlayer1.Reset();
        mPlayer2.Reset();

        // time start
        Time.timeScale = 1.0f;
    }
}
