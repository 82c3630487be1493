/*
 * Places this camera behind and above a Player after all Update calls, easing toward that point
 * each frame and aiming at the player.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{
    public Player target;

    private Vector3 offset = new Vector3(0, 2, 0);

    private Vector3 defaultCamera = new Vector3(0, 2, 0);

    private Vector3 wantedPosition;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void LateUpdate()
    {
        //カメラを動かす
        if (target.mIsNotMoving)
        {
            wantedPosition = target.mLastPosition + defaultCamera;
        }
        else
        {
            // mMovement points from the player's current position back to its previous one, so
            // this places the camera three units behind the direction of travel.
            wantedPosition = target.mMovement * 3 + target.mLastPosition + offset;
        }
        // The factor is twice the smoothed frame time, about 0.033 at 60 fps, so each frame closes
        // a small share of the gap.
        var delta = Time.smoothDeltaTime * 2;
        transform.position = Vector3.Lerp(transform.position, wantedPosition, delta);
        transform.LookAt(target.transform);

    }
}
