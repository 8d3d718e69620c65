/*
 * Holds a list of AffectBone effects for one actor and drives them together. Update and SetPause
 * forward to each live entry, and Release destroys the entries' objects and empties the list.
 * BeginAddEffect releases a previously completed set before new entries are added, and
 * EndAddEffect marks the set complete only if it holds at least one effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class AwakeEffect
{
    bool _initialized = false;
    GDS_ClientDefine.GDS_Actor _actorScript = null;
    int _awakeLevel = 0;
    Transform _oenerTR = null;
    ActorModelController _modelController = null;

    List<AffectBone> _effectList = new List<AffectBone>();

    private const bool useAwakeEffect = false;

    #region Init

    public void Init(GDS_ClientDefine.GDS_Actor actorScript, int awakeLv, Transform ownerTR, ActorModelController controller, bool isActorPause)
    {
    }

    /// <summary>
    /// Stores the actor context; ClearInfo resets the same four fields to null or zero.
    /// </summary>
    void SetInfo(GDS_ClientDefine.GDS_Actor actorScript, int awakeLv, Transform ownerTR, ActorModelController controller)
    {
        _actorScript    = actorScript;
        _awakeLevel     = awakeLv;
        _oenerTR        = ownerTR;
        _modelController= controller;
    }

    void ClearInfo()
    {
        _actorScript    = null;
        _awakeLevel      = 0;
        _oenerTR         = null;
        _modelController = null;
    }

    public void ChangeAwakeLevel(int new_awakeLevel)
    {
    }

    #endregion
    
    public void BeginAddEffect()
    {
        if (_initialized)
        {
            Release();
        }
    }

    public void EndAddEffect()
    {
        if (_effectList.Count > 0)
            _initialized = true;
    }

    #region Release
    public void Release()
    {
        for (int i = 0; i < _effectList.Count; ++i)
        {
            if (null != _effectList[i])
            {
                // DestroyImmediate removes the object at once rather than at the end of the frame.
                // The null checks here and in the loops below skip entries whose objects were
                // destroyed elsewhere, which Unity reports as null.
                GameObject.DestroyImmediate(_effectList[i].gameObject);
            }
        }
        _effectList.Clear();
    }
    #endregion
    #region update
    public void Update( float deltaTime )
    {
        for (int i = 0; i < _effectList.Count; ++i)
        {
            if (null != _effectList[i])
            {
                _effectList[i].Update_Impl(deltaTime);
            }
        }
    }

    public void SetPause(bool pause)
    {
        for (int i = 0; i < _effectList.Count; ++i)
        {
            if (null != _effectList[i])
            {
                _effectList[i].SetPause( pause );
            }
        }
    }
    #endregion
}
