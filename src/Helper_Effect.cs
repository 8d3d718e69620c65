/*
 * Static helpers for placing battle effects: they pick an effect's forward direction, resolve the
 * transform it hangs on, mirror position offsets, and gather components under a GameObject. Facing
 * is judged by the sign of the dot product of Vector3.right with a forward vector, so a negative x
 * component counts as mirrored.
 */
using System.Collections.Generic;
using UnityEngine;

public class Helper_Effect
{
	private static BattleSpecialSkill _curSpecialSkill;

	private static GameObject _curFriendEffect;

	//==========================================================
	// GET/SET
	//==========================================================
	public static Vector3 GetForward(Vector3 ownerForward, Vector3 boneForward, EFFECT_ATTACH_TYPE eAttachType, EFFECT_FORWARD_TYPE eForwardType)
	{
		// An attached effect always follows the bone. Otherwise the forward type decides, and a
		// forward type not listed keeps the owner's forward. With TEAM the result snaps to a pure
		// axis: an owner facing (-0.7, 0, 0.7) gets Vector3.left, and one facing straight along z
		// (dot 0) gets Vector3.right.
		if (eAttachType == EFFECT_ATTACH_TYPE.ATTACH)
		{
			return boneForward;
		}

		Vector3 result = ownerForward;
		switch (eForwardType)
		{
		case EFFECT_FORWARD_TYPE.ACTOR: result = ownerForward; break;
		case EFFECT_FORWARD_TYPE.PARENT: result = boneForward; break;
		case EFFECT_FORWARD_TYPE.TEAM:
			{
				float dot = Vector3.Dot(Vector3.right, ownerForward);
				result = (dot < 0.0f) ? Vector3.left : Vector3.right;
			}
			break;
		}

		return result;
	}

	public static Transform GetBoneTR(Transform ownerTR, ActorModelController modelController, BONE_TYPE eBoneType)
	{
		// Without a model controller there is no bone to look up, so the owner transform stands
		// in; the message is logged only in debug builds.
		if (null != modelController)
		{
			Transform boneTR = modelController.GetBone(eBoneType);
			return GetBoneTR(ownerTR, boneTR, eBoneType);
		}

		if (true == Debug.isDebugBuild)
		{
			Debug.LogFormat("ActorModelController is null.");
		}

		return ownerTR;
	}

	/// <summary>
	/// A value outside BONE_TYPE (no bone) means the owner itself. Otherwise the bone is returned as given, even if it is null.
	/// </summary>
	public static Transform GetBoneTR(Transform ownerTR, Transform boneTR, BONE_TYPE eBoneType)
	{
		if (false == System.Enum.IsDefined(typeof(BONE_TYPE), eBoneType))
		{
			return ownerTR;
		}

		return boneTR;
	}

	/// <summary>
	/// A null transform counts as not mirrored.
	/// </summary>
	public static bool IsMirroredActorTR(Transform _ownerTR)
	{
		if (null != _ownerTR)
		{
			float dot = Vector3.Dot(Vector3.right, _ownerTR.forward);
			return (dot < 0.0f) ? true : false;
		}

		return false;
	}

	public static Vector3 AddOffsetPosition(Vector3 ownerDir, Vector3 targetPos, Vector3 offsetPos)
	{
		if (false == offsetPos.Equals(Vector3.zero))
		{
			Vector3 correctPos = targetPos;
			// Only x is mirrored. Facing left with offset (1, 2, 0) and target (5, 0, 0) gives (4,
			// 2, 0), and y and z are always added unchanged.
			if (0.0f != offsetPos.x)
			{
				float dot = Vector3.Dot(Vector3.right, ownerDir);
				correctPos.x += (dot < 0.0f) ? offsetPos.x * -1.0f : offsetPos.x;
			}

			correctPos.y += offsetPos.y;
			correctPos.z += offsetPos.z;
			return correctPos;
		}

		return targetPos;
	}

	//==========================================================
	// LOGIC
	//==========================================================
	public static void Listup<T>(GameObject go, ref List<T> result) where T : Component
	{
		// The list is cleared first so earlier contents never mix into the result. It must already
		// exist, and GetComponentsInChildren also includes components on go itself.
		result.Clear();

		T[] components = go.GetComponentsInChildren<T>();
		for (int i = 0, imax = components.Length; i < imax; ++i)
		{
			result.Add(components[i]);
		}
	}
}
