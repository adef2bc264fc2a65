using UnityEngine;

/// <summary>
/// Wraps a Transform with per-axis setters and per-frame motion steps; each step returns true once
/// the target is reached.
/// </summary>
public class TransformExt
{
	/// <summary>
	/// Distance under which easing snaps to the target; without it, proportional steps would never
	/// end.
	/// </summary>
	private const float MIN_ZERO = 0.01f;

	UnityEngine.Transform _transform;

	/// <summary>
	/// Spring velocity state is kept per instance and shared by the three single-axis springs, so
	/// only one of them may run at a time.
	/// </summary>
	float _tempfloat;
	Vector3 _temp = Vector3.zero;

	public TransformExt(UnityEngine.Transform t)
	{
		_transform = t;
	}

	/// <summary>
	/// A static scratch vector shared by all instances; it holds no state between calls.
	/// </summary>
	static Vector3 _vector3 = new Vector3();

	/// <summary>
	/// Sets the position.
	/// </summary>
	public void SetPosition(Vector3 v)
	{
		_transform.position = v;
	}

	public void SetPosition(float x, float y, float z)
	{
		_vector3.x = x;
		_vector3.y = y;
		_vector3.z = z;
		_transform.position = _vector3;
	}

	/// <summary>
	/// Sets the position x.
	/// </summary>
	public void SetPositionX(float x)
	{
		_vector3 = _transform.position;
		_vector3.x = x;
		_transform.position = _vector3;
	}

	/// <summary>
	/// Sets the position y.
	/// </summary>
	public void SetPositionY(float y)
	{
		_vector3 = _transform.position;
		_vector3.y = y;
		_transform.position = _vector3;
	}

	/// <summary>
	/// Sets the position z.
	/// </summary>
	public void SetPositionZ(float z)
	{
		_vector3 = _transform.position;
		_vector3.z = z;
		_transform.position = _vector3;
	}

	/// <summary>
	/// Adds the position.
	/// </summary>
	public void AddPosition(Vector3 v)
	{
		_transform.position += v;
	}

	/// <summary>
	/// Adds the position.
	/// </summary>
	public void AddPosition(float x, float y, float z)
	{
		_vector3 = _transform.position;
		_vector3.x += x;
		_vector3.y += y;
		_vector3.z += z;
		_transform.position = _vector3;
	}

	/// <summary>
	/// Adds the position x.
	/// </summary>
	public void AddPositionX(float x)
	{
		_vector3 = _transform.position;
		_vector3.x += x;
		_transform.position = _vector3;
	}

	/// <summary>
	/// Adds the position y.
	/// </summary>
	public void AddPositionY(float y)
	{
		_vector3 = _transform.position;
		_vector3.y += y;
		_transform.position = _vector3;
	}

	/// <summary>
	/// Adds the position z.
	/// </summary>
	public void AddPositionZ(float z)
	{
		_vector3 = _transform.position;
		_vector3.z += z;
		_transform.position = _vector3;
	}



	/// <summary>
	/// Sets the local position.
	/// </summary>
	public void SetLocalPosition(Vector3 v)
	{
		_transform.localPosition = v;
	}

	public void SetLocalPosition(float x, float y, float z)
	{
		_vector3.x = x;
		_vector3.y = y;
		_vector3.z = z;
		_transform.localPosition = _vector3;
	}

	/// <summary>
	/// Sets the local position x.
	/// </summary>
	public void SetLocalPositionX(float x)
	{
		_vector3 = _transform.localPosition;
		_vector3.x = x;
		_transform.localPosition = _vector3;
	}

	/// <summary>
	/// Sets the local position y.
	/// </summary>
	public void SetLocalPositionY(float y)
	{
		_vector3 = _transform.localPosition;
		_vector3.y = y;
		_transform.localPosition = _vector3;
	}

	/// <summary>
	/// Sets the local position z.
	/// </summary>
	public void SetLocalPositionZ(float z)
	{
		_vector3 = _transform.localPosition;
		_vector3.z = z;
		_transform.localPosition = _vector3;
	}

	/// <summary>
	/// Adds the local position.
	/// </summary>
	public void AddLocalPosition(Vector3 v)
	{
		_transform.localPosition += v;
	}

	/// <summary>
	/// Adds the local position.
	/// </summary>
	public void AddLocalPosition(float x, float y, float z)
	{
		_vector3 = _transform.localPosition;
		_vector3.x += x;
		_vector3.y += y;
		_vector3.z += z;
		_transform.localPosition = _vector3;
	}

	/// <summary>
	/// Adds the local position x.
	/// </summary>
	public void AddLocalPositionX(float x)
	{
		_vector3 = _transform.localPosition;
		_vector3.x += x;
		_transform.localPosition = _vector3;
	}

	/// <summary>
	/// Adds the local position y.
	/// </summary>
	public void AddLocalPositionY(float y)
	{
		_vector3 = _transform.localPosition;
		_vector3.y += y;
		_transform.localPosition = _vector3;
	}

	/// <summary>
	/// Adds the local position z.
	/// </summary>
	public void AddLocalPositionZ(float z)
	{
		_vector3 = _transform.localPosition;
		_vector3.z += z;
		_transform.localPosition = _vector3;
	}



	/// <summary>
	/// Sets the local scale.
	/// </summary>
	public void SetLocalScale(Vector3 v)
	{
		_transform.localScale = v;
	}

	public void SetLocalScale(float x, float y, float z)
	{
		_vector3.x = x;
		_vector3.y = y;
		_vector3.z = z;
		_transform.localScale = _vector3;
	}

	/// <summary>
	/// Sets the local scale x.
	/// </summary>
	public void SetLocalScaleX(float x)
	{
		_vector3 = _transform.localScale;
		_vector3.x = x;
		_transform.localScale = _vector3;
	}

	/// <summary>
	/// Sets the local scale y.
	/// </summary>
	public void SetLocalScaleY(float y)
	{
		_vector3 = _transform.localScale;
		_vector3.y = y;
		_transform.localScale = _vector3;
	}

	/// <summary>
	/// Sets the local scale z.
	/// </summary>
	public void SetLocalScaleZ(float z)
	{
		_vector3 = _transform.localScale;
		_vector3.z = z;
		_transform.localScale = _vector3;
	}

	/// <summary>
	/// Adds the local scale.
	/// </summary>
	public void AddLocalScale(Vector3 v)
	{
		_transform.localScale += v;
	}

	/// <summary>
	/// Adds the local scale.
	/// </summary>
	public void AddLocalScale(float x, float y, float z)
	{
		_vector3 = _transform.localScale;
		_vector3.x += x;
		_vector3.y += y;
		_vector3.z += z;
		_transform.localScale = _vector3;
	}

	/// <summary>
	/// Adds the local scale x.
	/// </summary>
	public void AddLocalScaleX(float x)
	{
		_vector3 = _transform.localScale;
		_vector3.x += x;
		_transform.localScale = _vector3;
	}

	/// <summary>
	/// Adds the local scale y.
	/// </summary>
	public void AddLocalScaleY(float y)
	{
		_vector3 = _transform.localScale;
		_vector3.y += y;
		_transform.localScale = _vector3;

	}

	/// <summary>
	/// Adds the local scale z.
	/// </summary>
	public void AddLocalScaleZ(float z)
	{
		_vector3 = _transform.localScale;
		_vector3.z += z;
		_transform.localScale = _vector3;
	}



	/// <summary>
	/// Sets the scale.
	/// </summary>
	public void SetScale(Vector3 v)
	{
		// Converts a wanted world scale into local scale: local 2, lossy 4 and wanted 1 gives
		// 2/4*1 = 0.5. It divides by zero if any lossy axis is zero.
		_vector3.x = _transform.localScale.x / _transform.lossyScale.x * v.x;
		_vector3.y = _transform.localScale.y / _transform.lossyScale.y * v.y;
		_vector3.z = _transform.localScale.z / _transform.lossyScale.z * v.z;
		_transform.localScale = _vector3;
	}

	public void SetScale(float x, float y, float z)
	{
		Debug.Log(_transform.localScale);
		Debug.Log(_transform.lossyScale);
		// As the Vector3 overload, this converts a wanted world scale into local scale.
		_vector3.x = _transform.localScale.x / _transform.lossyScale.x * x;
		_vector3.y = _transform.localScale.y / _transform.lossyScale.y * y;
		_vector3.z = _transform.localScale.z / _transform.lossyScale.z * z;
		_transform.localScale = _vector3;
	}

	/// <summary>
	/// Sets the scale x.
	/// </summary>
	public void SetScaleX(float x)
	{
		_vector3 = _transform.localScale;
		_vector3.x = _transform.localScale.x / _transform.lossyScale.x * x;
		_transform.localScale = _vector3;
	}

	/// <summary>
	/// Sets the scale y.
	/// </summary>
	public void SetScaleY(float y)
	{
		_vector3 = _transform.localScale;
		_vector3.y = _transform.localScale.y / _transform.lossyScale.y * y;
		_transform.localScale = _vector3;
	}

	/// <summary>
	/// Sets the scale z.
	/// </summary>
	public void SetScaleZ(float z)
	{
		_vector3 = _transform.localScale;
		_vector3.z = _transform.localScale.z / _transform.lossyScale.z * z;
		_transform.localScale = _vector3;
	}



	/// <summary>
	/// Sets the euler angle.
	/// </summary>
	public void SetEulerAngle(Vector3 v)
	{
		_transform.eulerAngles = v;
	}

	public void SetEulerAngle(float x, float y, float z)
	{
		_vector3.x = x;
		_vector3.y = y;
		_vector3.z = z;
		_transform.eulerAngles = _vector3;
	}

	/// <summary>
	/// Sets the euler angle x.
	/// </summary>
	public void SetEulerAngleX(float x)
	{
		// eulerAngles reads back in the 0..360 range, so a value just set to -10 reads as 350.
		_vector3 = _transform.eulerAngles;
		_vector3.x = x;
		_transform.eulerAngles = _vector3;
	}

	/// <summary>
	/// Sets the euler angle y.
	/// </summary>
	public void SetEulerAngleY(float y)
	{
		_vector3 = _transform.eulerAngles;
		_vector3.y = y;
		_transform.eulerAngles = _vector3;
	}

	/// <summary>
	/// Sets the euler angle z.
	/// </summary>
	public void SetEulerAngleZ(float z)
	{
		_vector3 = _transform.eulerAngles;
		_vector3.z = z;
		_transform.eulerAngles = _vector3;
	}

	/// <summary>
	/// Adds the euler angle.
	/// </summary>
	public void AddEulerAngle(Vector3 v)
	{
		_transform.eulerAngles += v;
	}

	/// <summary>
	/// Adds the euler angle.
	/// </summary>
	public void AddEulerAngle(float x, float y, float z)
	{
		_vector3 = _transform.eulerAngles;
		_vector3.x += x;
		_vector3.y += y;
		_vector3.z += z;
		_transform.eulerAngles = _vector3;
	}

	/// <summary>
	/// Adds the euler angle x.
	/// </summary>
	public void AddEulerAngleX(float x)
	{
		_vector3 = _transform.eulerAngles;
		_vector3.x += x;
		_transform.eulerAngles = _vector3;
	}

	/// <summary>
	/// Adds the euler angle y.
	/// </summary>
	public void AddEulerAngleY(float y)
	{
		_vector3 = _transform.eulerAngles;
		_vector3.y += y;
		_transform.eulerAngles = _vector3;
	}

	/// <summary>
	/// Adds the euler angle z.
	/// </summary>
	public void AddEulerAngleZ(float z)
	{
		_vector3 = _transform.eulerAngles;
		_vector3.z += z;
		_transform.eulerAngles = _vector3;
	}
		

	/// <summary>
	/// Sets the local euler angle.
	/// </summary>
	public void SetLocalEulerAngle(Vector3 v)
	{
		_transform.localEulerAngles = v;
	}

	public void SetLocalEulerAngle(float x, float y, float z)
	{
		_vector3.x = x;
		_vector3.y = y;
		_vector3.z = z;
		_transform.localEulerAngles = _vector3;
	}

	/// <summary>
	/// Sets the local euler angle x.
	/// </summary>
	public void SetLocalEulerAngleX(float x)
	{
		_vector3 = _transform.localEulerAngles;
		_vector3.x = x;
		_transform.localEulerAngles = _vector3;
	}

	/// <summary>
	/// Sets the local euler angle y.
	/// </summary>
	public void SetLocalEulerAngleY(float y)
	{
		_vector3 = _transform.localEulerAngles;
		_vector3.y = y;
		_transform.localEulerAngles = _vector3;
	}

	/// <summary>
	/// Sets the local euler angle z.
	/// </summary>
	public void SetLocalEulerAngleZ(float z)
	{
		_vector3 = _transform.localEulerAngles;
		_vector3.z = z;
		_transform.localEulerAngles = _vector3;
	}

	/// <summary>
	/// Adds the local euler angle.
	/// </summary>
	public void AddLocalEulerAngle(Vector3 v)
	{
		_transform.localEulerAngles += v;
	}

	/// <summary>
	/// Adds the local euler angle.
	/// </summary>
	public void AddLocalEulerAngle(float x, float y, float z)
	{
		_vector3 = _transform.localEulerAngles;
		_vector3.x += x;
		_vector3.y += y;
		_vector3.z += z;
		_transform.localEulerAngles = _vector3;
	}

	/// <summary>
	/// Adds the local euler angle x.
	/// </summary>
	public void AddLocalEulerAngleX(float x)
	{
		_vector3 = _transform.localEulerAngles;
		_vector3.x += x;
		_transform.localEulerAngles = _vector3;
	}

	/// <summary>
	/// Adds the local euler angle y.
	/// </summary>
	public void AddLocalEulerAngleY(float y)
	{
		_vector3 = _transform.localEulerAngles;
		_vector3.y += y;
		_transform.localEulerAngles = _vector3;
	}

	/// <summary>
	/// Adds the local euler angle z.
	/// </summary>
	public void AddLocalEulerAngleZ(float z)
	{
		_vector3 = _transform.localEulerAngles;
		_vector3.z += z;
		_transform.localEulerAngles = _vector3;
	}

	//---------------------------------------------------

	public bool LinearTo(Vector3 target, float speed)
	{
		Vector3 diff = target - _transform.position;
		// Snaps when the remaining distance is less than one step, so the move never overshoots; a
		// speed of 0 never arrives unless already at the target.
		if(diff.magnitude < speed)
		{
			_transform.position = target;
			return true;
		}

		_transform.position += (diff.normalized * speed);

		return false;
	}

	public bool LinearToX(float targetX, float speed)
	{
		float diff = targetX - _transform.position.x;
		// Uses <= here but < in LinearTo, so an exact one-step gap finishes in this step on one
		// axis and in the next step in 3D.
		if(Mathf.Abs(diff) <= speed)
		{
			SetPositionX(targetX);
			return true;
		}

		int sign = System.Math.Sign(diff);
		AddPositionX(speed * sign);
		return false;
	}

	public bool LinearToY(float targety, float speed)
	{
		float diff = targety - _transform.position.y;
		if(Mathf.Abs(diff) <= speed)
		{
			SetPositionY(targety);
			return true;
		}

		int sign = System.Math.Sign(diff);
		AddPositionY(speed * sign);
		return false;
	}

	public bool LinearToZ(float targetZ, float speed)
	{
		float diff = targetZ - _transform.position.z;
		if(Mathf.Abs(diff) <= speed)
		{
			SetPositionZ(targetZ);
			return true;
		}

		int sign = System.Math.Sign(diff);
		AddPositionZ(speed * sign);
		return false;
	}

	//targetposに向かって近づく==easyingto？
	public bool EasingTo(Vector3 target, float speed)
	{
		// speed is the fraction of the gap closed per call: at 0.1, a gap of 10 becomes 9, then
		// 8.1. Values over 2 make it diverge.
		Vector3 diff = target - _transform.position;
		if(diff.magnitude < MIN_ZERO)
		{
			_transform.position = target;
			return true;
		}

		_transform.position += (diff * speed);
		return false;
	}

	public bool EasingToX(float targetX, float speed)
	{
		float diff = targetX - _transform.position.x;
		if(Mathf.Abs(diff) < MIN_ZERO)
		{
			SetPositionX(targetX);
			return true;
		}

		AddPositionX(diff * speed);
		return false;
	}

	public bool EasingToY(float targetY, float speed)
	{
		float diff = targetY - _transform.position.y;
		if(Mathf.Abs(diff) < MIN_ZERO)
		{
			SetPositionY(targetY);
			return true;
		}

		AddPositionY(diff * speed);
		return false;
	}

	public bool EasingToZ(float targetZ, float speed)
	{
		float diff = targetZ - _transform.position.z;
		if(Mathf.Abs(diff) < MIN_ZERO)
		{
			SetPositionZ(targetZ);
			return true;
		}

		AddPositionZ(diff * speed);
		return false;
	}

	public bool EasingScaleTo(float targetSize, float speed)
	{
		// Only the x scale is compared; y is moved by the same amount, so x and y are assumed to
		// start equal.
		float diff = targetSize - _transform.localScale.x;
		if(Mathf.Abs(diff) < MIN_ZERO)
		{
			SetLocalScaleX(targetSize);
			SetLocalScaleY(targetSize);
			return true;
		}

		AddLocalScaleX(diff * speed);
		AddLocalScaleY(diff * speed);
		return false;
	}

	//springで画像をみょんみょんさせる関数
	public bool SpringTo(
		Vector3 target,
		float spring = 0.05f
		, float damping = 0.95f
		, float minlimit = 0.001f)
	{
		Vector3 diff = target - _transform.position;

		// Velocity grows by spring times the gap and then decays by damping; with defaults and a
		// gap of 10 the first step is 10*0.05*0.95 = 0.475.
		_temp += diff * spring;
		_temp *= damping;

		// Ends only when velocity falls below minlimit, which can happen at the peak of an
		// overshoot, and then it snaps straight to the target.
		if(Mathf.Abs(_temp.magnitude) < minlimit)
		{
			_temp = Vector3.zero;
			SetPosition(target);
			return true;
		}
		_transform.position += _temp;
		return false;
	}

	public bool SpringToX(
		float targetX,
		float spring = 0.05f
		,float damping = 0.95f
		, float minlimit = 0.001f)
	{
		float diff = targetX - _transform.position.x;

		_tempfloat += diff * spring;
		_tempfloat *= damping;

		if(Mathf.Abs(_tempfloat) < minlimit)
		{
			_tempfloat = 0f;
			SetPositionX(targetX);
			return true;

		}

		AddPositionX(_tempfloat);

		return false;
	}

	public bool SpringToY(
		float targetY
		, float spring = 0.05f
		, float damping = 0.95f
		, float minlimit = 0.001f)
	{
		float diff = targetY - _transform.position.y;

		_tempfloat += diff * spring;
		_tempfloat *= damping;

		if(Mathf.Abs(_tempfloat) < minlimit)
		{
			_tempfloat = 0f;
			SetPositionY(targetY);
			return true;

		}

		AddPositionY(_tempfloat);

		return false;
	}

	public bool SpringToZ(
		float targetZ
		, float spring = 0.05f
		, float damping = 0.95f
		, float minlimit = 0.001f
	)
	{
		float diff = targetZ - _transform.position.z;

		_tempfloat += diff * spring;
		_tempfloat *= damping;

		if(Mathf.Abs(_tempfloat) < minlimit)
		{
			_tempfloat = 0f;
			SetPositionZ(targetZ);
			return true;

		}

		AddPositionZ(_tempfloat);

		return false;
	}
}
