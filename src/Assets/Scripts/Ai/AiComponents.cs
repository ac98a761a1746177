using UnityEngine;

/// <summary>
/// Basisklasse für die einzelnen KI Components
/// </summary>
public abstract class AiComponents : MonoBehaviour
{
    /// <summary>
    /// Driven by Ai.FixedUpdate once per physics step, not by Unity.
    /// </summary>
    public abstract void UpdateAi(); //Methode welche Aufgerufen wird um die KI zu updaten
}
