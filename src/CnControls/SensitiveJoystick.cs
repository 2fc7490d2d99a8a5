/*
 * Reshapes drag output: once the base drag has set both axis values, each magnitude goes through
 * SensitivityCurve and its sign is put back, so the curve only has to cover 0 to 1.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace CnControls
{
	public class SensitiveJoystick : SimpleJoystick
	{
		public AnimationCurve SensitivityCurve = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));

		public override void OnDrag(PointerEventData eventData)
		{
			base.OnDrag(eventData);

			float xVal = HorizintalAxis.Value;
			float yVal = VerticalAxis.Value;
			float xSigm = Mathf.Sign(xVal);
			float ySigm = Mathf.Sign(yVal);

			// With the default linear curve, xVal -0.5 gives sign -1, Evaluate(0.5) = 0.5, and the
			// result is -0.5 again.
			HorizintalAxis.Value = xSigm * SensitivityCurve.Evaluate(xSigm * xVal);
			VerticalAxis.Value = ySigm * SensitivityCurve.Evaluate(ySigm * yVal);
		}
	}
}
