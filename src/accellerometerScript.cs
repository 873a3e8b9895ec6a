/// <summary>
/// Steers a rigidbody from device tilt. Each physics step pushes it forward by a slider-scaled
/// force, maps calibrated acceleration into pitch, accumulated yaw and bank, and eases its rotation
/// toward them. CalibrateAccelerometer records the current tilt as neutral and hides the
/// calibration box, and FixAcceleration depends on it having run.
/// </summary>
[System.Serializable]
public class accellerometerScript : UnityEngine.MonoBehaviour {
	public float turnSpeed = 10;
	public float maxTurnLean = 50;
	public float maxTilt = 50;
	public float sensitivity = 10;
	public float forwardForce = 1;
	public UnityEngine.UI.Slider mySlider;
	public UnityEngine.GameObject caliberationBox;
	public bool horizontalOrientation = true;
	private float normalizedSpeed = 0.2f;
	private UnityEngine.Vector3 euler = UnityEngine.Vector3.zero;
	private UnityEngine.Matrix4x4 calibrationMatrix;
	public virtual void Awake() {
	}
	public virtual void FixedUpdate() {
		forwardForce = mySlider.value;
		base.rigidbody.AddRelativeForce(0, 0, (normalizedSpeed * forwardForce));
		var accelerometerFixed = FixAcceleration(UnityEngine.Input.acceleration);
		if (horizontalOrientation) {
			var tempSwap = accelerometerFixed.x;
			// Holding the device in landscape swaps the axes: a corrected reading of (0.3, 0.1)
			// becomes x = -0.1 and y = 0.3.
			accelerometerFixed.x = -accelerometerFixed.y;
			accelerometerFixed.y = tempSwap;
		}
		euler.x = UnityEngine.Mathf.Lerp(euler.x, (-accelerometerFixed.x * maxTilt), 0.2f);
		// Yaw is added to each step rather than lerped, so a held tilt keeps turning.
		euler.y += (accelerometerFixed.y * turnSpeed);
		euler.z = UnityEngine.Mathf.Lerp(euler.z, ((-accelerometerFixed.y * maxTurnLean)), 0.2f);
		var target = UnityEngine.Quaternion.Euler(euler);
		// Quaternion.Lerp clamps t to 1, so the default sensitivity of 10 snaps straight to the
		// target.
		base.transform.rotation = UnityEngine.Quaternion.Lerp(base.transform.rotation, target, sensitivity);
	}
	public virtual void CalibrateAccelerometer() {
		var rotateQuaternion = UnityEngine.Quaternion.FromToRotation(new UnityEngine.Vector3(0, 0, -1), UnityEngine.Input.acceleration);
		calibrationMatrix = UnityEngine.Matrix4x4.TRS(UnityEngine.Vector3.zero, rotateQuaternion, new UnityEngine.Vector3(1, 1, 1)).inverse;
		caliberationBox.SetActive(false);
	}
	public virtual UnityEngine.Vector3 FixAcceleration(UnityEngine.Vector3 acceleration) {
		return calibrationMatrix.MultiplyVector(acceleration);
	}
	public virtual void Main() {
	}
}
