/*
 * Base for objects that react to a ButtonScript press through activate.
 */
using UnityEngine;

public abstract class ButtonReceiver : MonoBehaviour
{
	public abstract void activate();
}
