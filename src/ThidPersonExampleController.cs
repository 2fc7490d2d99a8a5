/*
 * Moves a CharacterController using CnControls axes taken relative to the main camera, turns it to
 * face the move direction and adds gravity each frame.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class ThidPersonExampleController : MonoBehaviour {
    public float MovementSpeed = 10;

    private Transform _mainCameraTransform;
    private Transform _transform;
    private CharacterController _characterController;


    void OnEnable()
    {
        // Needs a camera tagged MainCamera when the component is enabled.
        _mainCameraTransform = Camera.main.GetComponent<Transform>();
        _characterController = GetComponent<CharacterController>();
        _transform = GetComponent<Transform>();
    }

    public void Update()
    {
        var inputVector = new Vector3(CnControls.CnInputManager.GetAxis("Horizontal"), CnControls.CnInputManager.GetAxis("Vertical"));
        var movement = Vector3.zero;
        // Input with a magnitude below about 0.03 is ignored, and the facing is left unchanged.
        if (inputVector.sqrMagnitude > 0.001f)
        {
            movement = _mainCameraTransform.TransformDirection(inputVector);
            // Flattening and then normalising gives one unit per second on the ground plane,
            // whatever the camera's tilt.
            movement.y = 0;
            movement.Normalize();

            _transform.forward = movement;
        }

        // Gravity is added as a fixed velocity each frame, so the fall speed does not build up
        // over time.
        movement += Physics.gravity;
        _characterController.Move(movement * Time.deltaTime);
    }
}
