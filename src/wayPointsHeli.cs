/*
 * Flies a helicopter along waypoints without a nav agent, moving it forward along its own heading
 * while rotation steers it. Each frame it first pins its height to the terrain below. It then
 * chooses between steering, advancing and moving to the next point by distance to targetobj. When
 * the player is within enemyStopingDistance, targetobj becomes the player, so the same steering
 * chases the player.
 */
using UnityEngine;

public class wayPointsHeli : MonoBehaviour 
{
		private float next;
	
		public float moveSpeed = 3.0f;
		public int rotationSpeed = 120;
		private Transform targetobj;
		public float stop;
		
		public Transform myTransform;
		
		public GameObject[] Points;
		public GameObject currentPoint;
		int index ;
		
		public float range = 100; 
		public float range2= 100;
	
		public bool inPlayerInRange;
		public bool isFound;
		
		public float enemyStopingDistance = 9.8f;
	
 		public int tempIndex;

		
	 	void Start(){
	
			// Unlike the NavMesh version, there is no agent to set up, only the first target.
			myTransform = gameObject.transform;
			index = 0;
			currentPoint = Points[index];
			targetobj = currentPoint.transform;
		
	 	}
	
	 	void Update () {

			Vector3 pos = transform.position;
			// SampleHeight is measured from the terrain's origin, so adding the terrain's y gives
			// a world height.
			pos.y = Terrain.activeTerrain.SampleHeight(transform.position) + Terrain.activeTerrain.transform.position.y ;
			transform.position = pos;
			// targetobj may be the player here, left over from the chase branch of the previous
			// frame.
			float dist = Vector3.Distance(myTransform.position, targetobj.position);
			float distPlayer = Vector3.Distance(myTransform.position, GameObject.FindWithTag("Player").transform.position);
		
		if(dist <= range2 && dist >= range)
		{
			myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);

		}
		else if (dist <= range && dist > stop && isFound == false)	
		{
			myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);

			// Moving along forward means the Slerp above is what steers the path.
			myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;

		}
		else if (dist <= stop && isFound == false)
		{
			// As in the ground version, the last point is skipped while patrolling.
			if(index < Points.Length - 2)
			{
				index+=1;
				tempIndex = index;
				currentPoint = Points[index];
				targetobj = currentPoint.transform;
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
				
			}
			else
			{
				index = 0;
				tempIndex = index;
				Start();
			}
		}
		
		// Within 9.8 units by default, the helicopter chases the player instead of the waypoint.
		if(distPlayer < enemyStopingDistance)
		{
			inPlayerInRange = true;
			// index is set to the last point, but the target is the player object itself.
			index = Points.Length - 1;
			currentPoint = GameObject.FindWithTag("Player");
			targetobj = currentPoint.transform;
			myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
			myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
				
			isFound = true;
	
		}
		else 
		{
			{
				inPlayerInRange = false;
				index = tempIndex;
				currentPoint = Points[index];
				targetobj = currentPoint.transform;
				// Both the chase and the patrol branch move forward, so the helicopter keeps
				// moving every frame.
				myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
				isFound = false;
			}
		}
		
		
		}
}
