/*
 * Converts Unity vectors to and from GameSparks real-time RTVector entries at a given index.
 */
using GameSparks.RT;
using UnityEngine;


public static class RTDataExtensions
{
	/// <summary>
	/// Returns the same data, so setter calls can be chained.
	/// </summary>
	public static RTData SetVector2(this RTData data, uint index, Vector2 vector2)
	{
		data.SetRTVector(index, new RTVector(vector2.x, vector2.y));
		return data;
	}

	/// <summary>
	/// Any stored vector yields its x and y, so a Vector3 or Vector4 entry reads back truncated.
	/// </summary>
	public static Vector2? GetVector2(this RTData data, uint index)
	{
		var value = data.GetRTVector(index);

		if (value.HasValue)
		{
			var rtvector = value.Value;
			return new Vector2(rtvector.x.Value, rtvector.y.Value);
		}
		else
		{
			return null;
		}
	}

	public static RTData SetVector3(this RTData data, uint index, Vector3 vector3)
	{
		data.SetRTVector(index, new RTVector(vector3.x, vector3.y, vector3.z));
		return data;
	}

	/// <summary>
	/// Returns null when the index holds no vector or a vector without z, so a stored Vector2 is
	/// not read as a Vector3.
	/// </summary>
	public static Vector3? GetVector3(this RTData data, uint index)
	{
		var value = data.GetRTVector(index);

		if (value.HasValue)
		{
			RTVector rtvector = value.Value;

			if (rtvector.z.HasValue)
			{
				return new Vector3(rtvector.x.Value, rtvector.y.Value, rtvector.z.Value);
			}
			else
			{
				return null;
			}
		}
		else
		{
			return null;
		}
	}

	public static RTData SetVector4(this RTData data, uint index, Vector4 vector4)
	{
		data.SetRTVector(index, new RTVector(vector4.x, vector4.y, vector4.z, vector4.w));
		return data;
	}

	/// <summary>
	/// Needs a w component; without it, or without any vector at the index, the result is null.
	/// </summary>
	public static Vector4? GetVector4(this RTData data, uint index)
	{
		var value = data.GetRTVector(index);

		if (value.HasValue)
		{
			RTVector rtvector = value.Value;

			if (rtvector.w.HasValue)
			{
				return new Vector4(rtvector.x.Value, rtvector.y.Value, rtvector.z.Value, rtvector.w.Value);
			}
			else
			{
				return null;
			}
		}
		else
		{
			return null;
		}
	}
}
