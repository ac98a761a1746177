/*
 * Builds and maintains, in edit mode as well as play mode, a child object named "path" holding
 * node objects and a "visualPath" child holding stretched tiles drawn between consecutive nodes.
 * generateNodes rebuilds the node objects from scratch, while AddNode and RemoveNode adjust them
 * one at a time. connectPath reads the nodes' world positions into the nodes array through
 * updatePath and then lays tiles between them. Start also fills that array, which getNodes hands
 * out; later node moves only show up in it after updatePath runs again.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PathGenerator : MonoBehaviour
{
	
	public int numberOfNodes;
	private GameObject path;
	public GameObject node;
	private GameObject visualPath;
	public GameObject tile;

	private Vector3[] nodes;

	/// <summary>
	/// Looks the "path" child up only once and caches it. If no such child exists, reading
	/// gameObject off the missing transform throws; the exception is logged and null is returned.
	/// </summary>
	public GameObject getPath(){
		if (path == null) {
			try {
				path = gameObject.transform.FindChild ("path").gameObject;
			} catch (System.NullReferenceException e){
				Debug.Log (e);
			}
		}
		return path;
	}


	// Use this for initialization
	void Start () {
		updatePath ();
	}

	public Vector3[] getNodes(){
		return this.nodes;
	}
	
	void Update () {
	}

	private void updatePath(){

		// The array is sized from numberOfNodes even when no path exists, and then holds zero
		// vectors. Filling it reads the first numberOfNodes children of path in sibling order.
		this.nodes = new Vector3[this.numberOfNodes];

		if (getPath() != null && this.numberOfNodes > 0) {
			for (int i = 0; i < this.numberOfNodes; i++) {
				this.nodes[i] = path.transform.GetChild(i).position;
			}
		}
	}
	
	public void generateNodes(){

		
		// If the path lookup throws, the visualPath lookup on the next line is skipped, so only a
		// previously cached visualPath gets destroyed below.
		try {
			path = gameObject.transform.FindChild ("path").gameObject;
			visualPath = gameObject.transform.FindChild ("visualPath").gameObject;
		}
		catch(System.NullReferenceException e){
			Debug.Log(e);
		}
		
		if (path != null) {
			// DestroyImmediate is used because this also runs in the editor, where deferred
			// Destroy is not allowed.
			DestroyImmediate (path);
		}
		if (visualPath != null) {
			DestroyImmediate (visualPath);
		}

		if (this.numberOfNodes > 0) {
			
			this.path = new GameObject ("path");
			path.transform.parent = this.transform;
			path.transform.localPosition = new Vector3 (0, 0, 0);
			
			for(int i = 0; i < this.numberOfNodes; i++){
				// Suffixes are 1-based: with 3 nodes on an object named "Track", the children are
				// "Track node1" to "Track node3".
				InstantiateNode(i+1);
				
			}

		}
	}

	private void InstantiateNode(int postfix){
		GameObject buffer = Instantiate <GameObject>(node);
		buffer.name = this.gameObject.name + " node" +  postfix;
		buffer.transform.parent = path.transform;
		buffer.transform.localPosition = new Vector3(0,0,0);
	}

	public void connectPath(){
		
		if (this.numberOfNodes > 0) {
			updatePath ();

			try{
				visualPath = this.gameObject.transform.FindChild("visualPath").gameObject;
			}
			catch(System.NullReferenceException e){
				Debug.Log (e);
			}

			if(visualPath != null){
				DestroyImmediate(visualPath);
			}
			
			visualPath = new GameObject("visualPath");
			visualPath.transform.parent = this.transform;
			for(int i = 1; i < this.numberOfNodes; i++){
				// For nodes (0,0) and (4,3), the tile sits at the midpoint (2,1.5), is scaled to
				// length 5 along x and is rotated by atan2(3,4), about 36.9 degrees.
				float distance = Vector3.Distance(nodes[i-1],nodes[i]);
				float angle =  AngleInDeg(nodes[i-1],nodes[i]);
				// Segments heading leftward get angles beyond ±90 and are turned by 180 degrees: a
				// segment from (0,0) to (-1,0) gives 180 and then 360, the same as 0.
				if(angle > 90 || angle < - 90){
					angle += 180;
				}
				GameObject thisVisual = GameObject.Instantiate<GameObject>(tile);
				thisVisual.transform.position = Vector3.Lerp(nodes[i-1],nodes[i],0.5f);
				thisVisual.transform.localScale = new Vector3(distance,1);
				thisVisual.transform.rotation = Quaternion.Euler(0,0,angle);
				thisVisual.transform.parent = visualPath.transform;
			}
		}
	}

	private static float AngleInDeg(Vector3 vec1, Vector3 vec2)
	{
		return AngleInRad(vec1, vec2) * 180 / Mathf.PI;
	}

	private static float AngleInRad(Vector3 vec1, Vector3 vec2)
	{
		return(Mathf.Atan2(vec2.y - vec1.y, vec2.x - vec1.x));
	}

	public void AddNode(){
		// Pre-increment makes the new node's suffix equal the new count. The node becomes the last
		// child of path, but the nodes array is not refreshed here.
		this.InstantiateNode (++this.numberOfNodes);
	}

	public void RemoveNode(){
		// Removes the last child of path and then redraws the tiles. When the count reaches zero,
		// both containers are destroyed instead.
		DestroyImmediate (path.transform.GetChild (this.numberOfNodes-1).gameObject);
		this.numberOfNodes--;

		if (this.numberOfNodes > 0) {
			connectPath();
		}
		else{
			DestroyImmediate(path);
			DestroyImmediate(visualPath);
		}
	}
}
