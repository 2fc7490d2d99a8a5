using UnityEngine;

/// <summary>
/// Limb marker; Stats.StartDeath removes it.
/// </summary>
public class bodyPointFix : MonoBehaviour {
}
