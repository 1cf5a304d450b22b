/*
 * Moves the camera each frame in one of two modes. While an animation sequence plays, it eases
 * toward the target given to SetCameraAnimationData and calls the callback on arrival. Otherwise
 * it follows the object tagged "Player", moving an axis only once the gap on it passes that axis's
 * margin, and clamps the result to the min/max bounds. The camera keeps its own z in both modes.
 */
using UnityEngine;

public class CameraFollow : MonoSingleton<CameraFollow> {
	
	private Transform m_Player;
	public float xMargin = 1f;
	public float yMargin = 1f;
	public float xSmooth = 8f;
	public float ySmooth = 8f;
	public Vector2 maxXAndY;
	public Vector2 minXAndY;
	private float smoothTime = 0.3F;
    private Vector3 velocity = Vector3.zero;


    #region CameraAnimation

    private Vector3 targetPosition;
    private bool playAnimation = false;
    private System.Action onCameraDone;
	private bool InstaMove = false;
	public float smooth1;
	public float smooth2;
	public float totalDistance;
	public float startSmooth;
    #endregion
		
	void Awake()
	{
		// An object tagged Player must exist at Awake, since m_Player is read every frame.
		m_Player = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	void Start()
	{
		transform.position = new Vector3(m_Player.localPosition.x, m_Player.localPosition.y, transform.position.z);
	}
	
	
	private bool CheckXMargin()
	{
		return Mathf.Abs(transform.position.x - m_Player.position.x) > xMargin;
	}
	
	private bool CheckYMargin()
	{
		return Mathf.Abs(transform.position.y - m_Player.position.y) > yMargin;
	}

    public void SetCameraAnimationData(Vector3 targetPosition, Vector3 velocity, bool instaMove, float smoothTime, System.Action onCameraDone)
    {
		this.smoothTime = smoothTime;
		// startSmooth keeps the first smoothing time, so DoAnimationSequenceCamera can tell which
		// stage it is in.
		startSmooth = smoothTime;

        this.targetPosition = new Vector3(targetPosition.x, targetPosition.y, transform.position.z);
        this.velocity = velocity;
		this.onCameraDone = onCameraDone;
		this.InstaMove = instaMove;

		// These are two shorter smoothing times for the final approach. With smoothTime 0.9,
		// smooth1 is about 0.51 and smooth2 is 0.4.
		smooth1 = smoothTime/1.75f;
		smooth2 = smoothTime/2.25f;

		totalDistance = Vector3.Distance(transform.position, targetPosition);

        playAnimation = true;
    }

    void Update()
    {
        // The animation path runs only while a sequence plays and a target is pending. Otherwise
        // the camera follows the player.
        if (AnimationSequencePlayer.IsPlayingAnimation)
        {
            if (playAnimation)
            {
                DoAnimationSequenceCamera();
            }
        }
        else
        {
            TrackPlayer();
        }
    }

	private void DoAnimationSequenceCamera()
	{
		// InstaMove jumps straight to the target and finishes in the same frame.
		if(InstaMove) {
			transform.position = targetPosition;
			playAnimation = false;
        	onCameraDone();
			return;
		}

        transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref velocity, smoothTime);
		// The smoothing time shrinks in stages. Below 1/8 of the start distance it drops to
		// smooth1, then below 1/12 it drops to smooth2. With totalDistance 24, those points are 3
		// and 2 units. The equality checks keep the steps in order.
		if (Vector3.Distance(transform.position, targetPosition) < (totalDistance/ 8f) && smoothTime == startSmooth)
		{
			smoothTime = smooth1;
		}
		else if (Vector3.Distance(transform.position, targetPosition) < (totalDistance / 12f) && smoothTime == smooth1)
		{
			smoothTime = smooth2;
		}

        // Getting within 0.1 units ends the animation and calls onCameraDone, which must be
        // non-null.
        if (Vector3.Distance(transform.position, targetPosition) < .1f)
        {
            onCameraDone();
            playAnimation = false;
        }

	}

	void TrackPlayer() {
		float x = transform.position.x;
		float y = transform.position.y;
		
		// Each axis moves only past its margin, covering a fraction xSmooth*deltaTime of the gap
		// per frame.
		if(CheckXMargin())
			x = Mathf.Lerp(transform.position.x, m_Player.position.x, xSmooth * Time.deltaTime);
		
		if(CheckYMargin())
			y = Mathf.Lerp(transform.position.y, m_Player.position.y, ySmooth * Time.deltaTime);
		
		// Clamping comes after the lerp, so tracking never leaves the min/max bounds.
		x = Mathf.Clamp(x, minXAndY.x, maxXAndY.x);
		y = Mathf.Clamp(y, minXAndY.y, maxXAndY.y);

		transform.position = new Vector3(x, y, transform.position.z);
	}
	
}
