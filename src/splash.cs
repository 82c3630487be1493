using UnityEngine;

public class splash : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // スペースを押すと、シーンの切り替え
        if (Input.GetKey(KeyCode.Space))
        {
            // GetKey also fires for a held key, so Space still down from the win screen reloads at
            // once.
            Application.LoadLevel("default");  // 指定した defaultって名前のシーンを呼び出す
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
