using UnityEngine;

public class EnemyWaypoints : MonoBehaviour {

	public Transform[] waypoints;
	public float speed = 3f;
	[SerializeField]
	float levelIncFactorSpeedDivider = 4f;
	float levelIncreaseSpeedFactor;
	int currentPoint;
	[HideInInspector]
	public bool isMoving = true;
	Transform myTransform;
	/// <summary>
	/// The level-up step is fixed from the starting speed, as for the ship.
	/// </summary>
	void Start () {
		myTransform = transform;
		levelIncreaseSpeedFactor = speed / levelIncFactorSpeedDivider;
	}

	void Update () {

		Move ();
	}

	/// <summary>
	/// Follows the waypoints in order and goes back to the first after the last.
	/// </summary>
	void Move(){
		if(isMoving)
		{
			myTransform.position = Vector3.MoveTowards (myTransform.position, waypoints[currentPoint].position, speed * Time.deltaTime);

			if (myTransform.position == waypoints[currentPoint].position)
			{
				if (currentPoint == waypoints.Length - 1){
					currentPoint = 0;
				}else{
					currentPoint++;
				}
			}
		}
	}

	/// <summary>
	/// Puts the enemy on waypoint i; it goes on from there.
	/// </summary>
	public void SetRandomPos(int i){
		currentPoint = i;
		transform.position = waypoints[i].position;
	}

	public void LevelUp(){
		speed += levelIncreaseSpeedFactor;
	}
}
