/*
 * Patrols waypoints with a NavMeshAgent and turns toward the player when the player is near. Each
 * frame the distance to the current waypoint picks a band: steer only, keep heading there, or move
 * on to the next point. Patrol uses indices 0 to Length-2, and the last point is the target when
 * the player is within 10 units. tempIndex holds the patrol position so it can be restored once
 * the player moves away.
 */
using UnityEngine;

public class wayPoints1 : MonoBehaviour 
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
		
		public float enemyStopingDistance = 2f;
	
	 	public int tempIndex;
		public int x;
	 	private UnityEngine.NavMeshAgent agent;
	
	 	void Start(){
	 		agent  = gameObject.GetComponent<UnityEngine.NavMeshAgent>();
			// Both branches give x the same value.
			if(Application.loadedLevel == 2){
				x=2;
			}else{
				x=2;
			}
			myTransform = gameObject.transform;
			index = 0;
			currentPoint = Points[index];
			targetobj = currentPoint.transform;
			// Needs a non-empty Points array and a NavMeshAgent on this object.
			agent.SetDestination(Points[index].transform.position);
	 	}
	
	 	void Update () {
		float dist = Vector3.Distance(myTransform.position, Points[index].transform.position);
		float distPlayer = Vector3.Distance(myTransform.position, GameObject.FindWithTag("Player").transform.position);
		
		// With the defaults range == range2 == 100, this band matches only a distance of exactly
		// 100.
		if(dist <= range2 && dist >= range)
		{
			// The Slerp factor is 120 × deltaTime, which is 2 at 60 fps. Slerp clamps it to 1, so
			// the turn is effectively instant.
			myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
		}
		else if (dist <= range && dist > stop && isFound == false)	
		{
			myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
			//Enable NavMesh again only when we searching towards waypoints
			agent.enabled = true;
			agent.SetDestination(Points[index].transform.position);
		}
		else if (dist <= stop && isFound == false)
		{
			// With 5 points, index goes 0, 1, 2, 3; at 3 the test 3 < 3 fails and patrol wraps to
			// 0.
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
				// Start reassigns the point-0 target and sends the agent there again.
				Start();
			}
			//Set path for NavMesh
			agent.SetDestination(Points[index].transform.position);
		}
		
		if(distPlayer < 10)
		{
			inPlayerInRange = true;
			// Disabling the agent stops path following while the player is close.
			agent.enabled = false;
			index = Points.Length - 1;
			currentPoint = Points[index];
			targetobj = currentPoint.transform;
			myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
			// Inside enemyStopingDistance the method returns before setting isFound, so isFound
			// keeps its value from earlier frames.
			if (distPlayer < enemyStopingDistance)
				{
					return;
				}
			else
			{
				isFound = true;
			}
		}
		else
		{
			{
				inPlayerInRange = false;
				agent.enabled = true;
				// Runs every frame the player is farther than 10 units, so index always returns to
				// the saved patrol point.
				index = tempIndex;
				currentPoint = Points[index];
				targetobj = currentPoint.transform;
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
				isFound = false;
			}
		}
			

		}
}
