/*
 * Moves the player around a loop of waypoints on either the outer or the inner track, turning
 * toward the next point and wrapping to index 0 after the last. ChangeTrack swaps track and
 * doubles speed until the next waypoint. SlowBegin and SlowEnd halve and restore speed, limited to
 * slowMotionCount uses, and LevelUp adds a fixed step. Every jump and slow change multiplies or
 * divides by 2, so they undo each other in any order: 3 slowed is 1.5, jumped is 3, halved at the
 * waypoint is 1.5, restored is 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerMovement : MonoBehaviour {

	public Transform[] outerTrackPoints;
	public Transform[] innerTrackPoints;
	public float speed = 3f;
	public int slowMotionCount = 3;
	public Text slowMotionCountText;
	[SerializeField]
	float levelIncFactorSpeedDivider = 4f;
	float levelIncreaseSpeedFactor;
	bool isSlowBegin;
	/// <summary>
	/// One index serves both tracks, so a track change heads for the same-numbered point on the
	/// other track; both arrays need a point at every index reached.
	/// </summary>
	int currentPoint;
	[HideInInspector]
	public bool isOuterTrackCurrent = true;
	[HideInInspector]
	public bool isMoving = true;
	Transform myTransform;
	bool isReachPointWhileJump;
	void Start () {
		myTransform = transform;
		UpdateSlowMotionText();
		// With the defaults this step is 3 / 4 = 0.75.
		levelIncreaseSpeedFactor = speed / levelIncFactorSpeedDivider;
	}

	void Update () {

		Move ();
	}
	
	void LookAt2D (Transform theTarget, float theSpeed, FacingDirection facing)
	{
		Vector3 dist = theTarget.position - transform.position;
		float angle = Mathf.Atan2(dist.y, dist.x) * Mathf.Rad2Deg;

		// atan2 gives 0 degrees for a target straight to the right; subtracting the facing angle
		// lines up the sprite's chosen side.
		angle -= (int)facing;

		Quaternion final = Quaternion.AngleAxis(angle, Vector3.forward);
		// The turn rate scales with speed, so jumps and slow motion also change how quickly the
		// player rotates.
		transform.rotation = Quaternion.Slerp(transform.rotation, final, Time.deltaTime * (theSpeed * 2));
	}

	void Move(){
		if(isMoving)
		{
			if (isOuterTrackCurrent) {

				LookAt2D(outerTrackPoints[currentPoint], speed, FacingDirection.RIGHT);

				// MoveTowards never overshoots, so the target is reached exactly and the equality
				// test below can succeed.
				myTransform.position = Vector3.MoveTowards (myTransform.position, outerTrackPoints[currentPoint].position, speed * Time.deltaTime);
				
				if (myTransform.position == outerTrackPoints[currentPoint].position) 
				{
					CheckReachPointWhileJump();

					if (currentPoint == outerTrackPoints.Length - 1){
						currentPoint = 0;
					}else{
						currentPoint++;
					}
				}

			} else if (!isOuterTrackCurrent) {

				LookAt2D(innerTrackPoints[currentPoint], speed, FacingDirection.RIGHT);

				myTransform.position = Vector3.MoveTowards (myTransform.position, innerTrackPoints[currentPoint].position, speed * Time.deltaTime);
				
				if (myTransform.position == innerTrackPoints[currentPoint].position) 
				{
					CheckReachPointWhileJump();

					if (currentPoint == innerTrackPoints.Length - 1){
						CheckReachPointWhileJump();
						currentPoint = 0;
					}else{
						currentPoint++;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// The speed doubled by ChangeTrack is halved again at the next waypoint reached. A second tap
	/// before that point does not double it again.
	/// </summary>
	void CheckReachPointWhileJump() {
		if(isReachPointWhileJump) 
		{
			isReachPointWhileJump = false;
			speed /= 2;
		}
	}
	public void ChangeTrack()
	{
		SoundsManager.Instance.PlaySound (Sounds.tap);
		isOuterTrackCurrent = !isOuterTrackCurrent;
		if (!isReachPointWhileJump) {
			speed *= 2;
		}
		isReachPointWhileJump = true;
	}
	
	public void SlowBegin(){
		// Ignored while already slowed or out of charges; after three uses with the default count
		// the text reads SLOW: 0.
		if (!isSlowBegin && slowMotionCount > 0) 
		{
			SoundsManager.Instance.PlaySound (Sounds.slowMotion);
			isSlowBegin = true;
			slowMotionCount--;
			UpdateSlowMotionText();
			speed = speed / 2;
		}		
	}
	
	public void SlowEnd()
	{
		// Both branches restore the speed; only the sound is skipped once no charges remain.
		if (slowMotionCount == 0 && isSlowBegin) {
			isSlowBegin = false;
			speed = speed * 2;
		} else {
			if (isSlowBegin) {
				SoundsManager.Instance.PlaySound (Sounds.slowMotion);
				isSlowBegin = false;
				speed = speed * 2;
			}
		}
	}
	
	void UpdateSlowMotionText(){
		slowMotionCountText.text = "SLOW: " + slowMotionCount;
	}
	
	/// <summary>
	/// The step is doubled or halved with the speed during a jump or a slow-down, so it stays fixed
	/// once they end.
	/// </summary>
	public void LevelUp(){
		SoundManager2.Instance.PlaySound(Sounds.levelUp);
		// Example during a jump: 6 + 0.75 × 2 = 7.5, halved at the waypoint to 3.75, which is 3 +
		// 0.75.
		speed += levelIncreaseSpeedFactor * (isReachPointWhileJump ? 2 : 1) / (isSlowBegin ? 2 : 1);
	}
}
