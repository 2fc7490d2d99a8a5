/*
 * Declares an empty component with no fields or behaviour.
 */
using UnityEngine;
using CnControls;

public class CommonOnScreenControl : MonoBehaviour
{
}
