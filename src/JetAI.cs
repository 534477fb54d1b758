using UnityEngine;

/// <summary>
/// Flies a loop through the destination points and shows the cannon while Player is within
/// JetDistance.
/// </summary>
public class JetAI : MonoBehaviour {

    public Transform jet;
    public GameObject[] destination;
    public GameObject currentPoint;
    private Transform targetobj;
    private int index;
    public float stop;
    public GameObject Cannon;
    public GameObject Player;

    public int JetDistance; // jet Cannon distance
	
    // Use this for initialization
	void Start () {
        // hide cannon
        Cannon.SetActive(false);

        index = 0;
        // destination must hold at least one point.
        currentPoint = destination[index];

        targetobj = currentPoint.transform;
	}
	void Update ()
    {
        // calculate distance of jet and player
        float distance = Vector3.Distance(jet.position, Player.transform.position);
        Debug.Log(distance);
        // if Distance, Cannon off or ON
        if (distance <= JetDistance)
        {
           // if distance between the jet and player is under jet distance , activate Cannon
            Cannon.SetActive(true);
        }
        else
        {
            Cannon.SetActive(false);
        }
        // rotation the jet to target point
        float dist = Vector3.Distance(jet.position, targetobj.position);
        // Within the stop radius the jet moves on to the next point and wraps after the last.
        // Example: with 3 points the order is 0, 1, 2, 0.
        if (dist <= stop)
        {
            //if index is finished the points, the index start again 
            if (index < destination.Length - 1)
            {
                index++;
            }
            else
            {
                index = 0;
            }
            // jet rotation for target
            currentPoint = destination[index];
            targetobj = currentPoint.transform;
            // Each frame turns only part of the way toward the target, so the heading eases round
            // instead of snapping.
            jet.rotation = Quaternion.Slerp(jet.rotation,
                Quaternion.LookRotation(targetobj.position - jet.position), 2 * Time.deltaTime);
            // for difference Jet , for Get SPeed
            if (this.gameObject.name == "Model_Helicopters_Transport")
            {
                jet.position += jet.forward * 10 * Time.deltaTime;
            }
            else if (this.gameObject.name == "Fighter")


            {
                jet.position += jet.forward * 30 * Time.deltaTime;
            }

        }
        else
        {
            // jet rotation for target
            currentPoint = destination[index];
            targetobj = currentPoint.transform;
            jet.rotation = Quaternion.Slerp(jet.rotation,
               Quaternion.LookRotation(targetobj.position - jet.position), 2 * Time.deltaTime);
            // for difference Jet , for Get SPeed
            if (this.gameObject.name == "Model_Helicopters_Transport")
                {
                    jet.position += jet.forward * 10 * Time.deltaTime;
                }
                else if(this.gameObject.name == "Fighter")
                {
                    jet.position += jet.forward * 30 * Time.deltaTime;
                }
                
            
            
        }
	}
}
