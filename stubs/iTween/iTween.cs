// Stand-in for the iTween animation library (iTween): MoveTo and Hash as PathTraveler calls them. MoveTo adds an iTween
// component to the target that moves it, in its Update, at "speed" units per second (linear) to "position"; with
// "orienttopath" it turns the target to look along its way. On arrival it sends "oncomplete" with "oncompleteparams"
// to "oncompletetarget" (the target itself when none is given) via SendMessage and removes itself.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear
	}

	Hashtable args;
	bool done;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hashTable = new Hashtable(args.Length / 2);
		// An odd last argument is dropped here; iTween logs an error and returns null instead.
		for (int i = 0; i + 1 < args.Length; i += 2)
			hashTable.Add(args[i], args[i + 1]);
		return hashTable;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
	}

	void Update() {
		if (done || args == null)
			return;

		Vector3 position = (Vector3)args["position"];
		float speed = System.Convert.ToSingle(args["speed"]);
		Vector3 way = position - transform.position;

		if (args.ContainsKey("orienttopath") && (bool)args["orienttopath"] && way != Vector3.zero)
			transform.LookAt(position);

		transform.position = Vector3.MoveTowards(transform.position, position, speed * Time.deltaTime);
		if (transform.position != position)
			return;

		done = true;
		Destroy(this);
		if (args.ContainsKey("oncomplete")) {
			GameObject completeTarget = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			completeTarget.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
	}
}
