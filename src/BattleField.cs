using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// array of start pos by serialize
/// </summary>
[System.Serializable]
public struct ActorStartPos
{
    public int actor_id;
    public int posIndex;
    public int actor_level;

    /// <summary>
    /// Constructor argument order is id, slot index, level; it differs from the parameter names'
    /// field order only by naming.
    /// </summary>
    public ActorStartPos(int _actor_id, int _pos_index, int _level)
    {
        actor_id = _actor_id;
        posIndex = _pos_index;
        actor_level = _level;
    }
}

/// <summary>
/// actor 시작 좌표 지점에 대한 data 집합 class
/// - 전투진영의 회전마다 사용되는 정보
/// - 해당 _battleField child gameobject로 위치 해야 함
/// </summary>
[DisallowMultipleComponent]
public class BattlePosition : MonoBehaviour
{
    public ActorType actorType;

    BattleField _battleField;
    Transform _transform;

    public BattleField battleField {
        get { return _battleField; }
    }

    /// <summary>
    /// 설정된 전투진영 회전의 indexPos 좌표를 world position으로 얻기
    /// - 이벤트 액터용
    /// </summary>
    /// <param name="posIndex"></param>
    /// <param name="bEventActor"></param>
    /// <returns></returns>
    public Vector3 GetStartPosition(int posIndex, bool bEventActor)
    {
        // Reacquires the transform when a call comes before Awake has run, so the position math
        // below always has a source.
        if (null == _transform)
        {
            _transform = transform;

            if (Debug.isDebugBuild)
            {
                Debug.LogError("BattlePosition::GetStartPosition() _transform is null. do _transform resetting...");
            }
        }

        Vector3 startPos = _transform.position;

        // An out-of-range index falls back to this transform's own position rather than throwing.
        if (IsValidPosIndex(posIndex))
        {
            if (actorType == ActorType.Player)
            {
                // Player slots run from the far side back: x is offset by DefaultColumnCount minus
                // the column times WidthSize minus half a cell, so posIndex 0 gives 5 - 0 - 0.5 =
                // 4.5 and posIndex 7 gives 5 - 1 - 0.5 = 3.5.
                startPos.x = _transform.position.x + (BattleField.DefaultColumnCount - (posIndex / BattleField.DefaultColumnCount) * BattleField.WidthSize - (BattleField.WidthSize / 2f));
                // Slot row fills z in HeightSize steps centred on the cell, e.g. posIndex 7 gives
                // 2 * 2 + 1 = 5; event actors drop half a cell, to 4.
                startPos.z = _transform.position.z + (posIndex % BattleField.DefaultColumnCount) * BattleField.HeightSize + (BattleField.HeightSize / 2f) - ((bEventActor == true) ? (BattleField.HeightSize / 2f) : 0f);
            }
            else
            {
                // Enemy slots grow from the origin: posIndex 7 gives x = 1 * 1 + 0.5 = 1.5 past
                // this transform.
                startPos.x = _transform.position.x + (posIndex / BattleField.DefaultColumnCount) * BattleField.WidthSize + (BattleField.WidthSize / 2f);
                startPos.z = _transform.position.z + (posIndex % BattleField.DefaultColumnCount) * BattleField.HeightSize + (BattleField.HeightSize / 2f) - ((bEventActor == true) ? (BattleField.HeightSize / 2f) : 0f);
            }
        }
        else
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogErrorFormat("invalid index. used='{0}'", posIndex);
            }
        }

        return startPos;
    }

    void Awake()
    {
        _transform = transform;
        _battleField = GetComponentInParent<BattleField>();
    }

    bool IsValidPosIndex(int posIndex)
    {
        // Accepts 0..24, the square of DefaultColumnCount, not columnCount, so it is independent
        // of the field's per-instance width.
        return (0 <= posIndex && posIndex < BattleField.DefaultColumnCount * BattleField.DefaultColumnCount);
    }
}

/// <summary>
/// 전투 구역 하나의 battlefield
/// </summary>
[DisallowMultipleComponent]
public partial class BattleField : MonoBehaviour
{
    public BattlePosition playerBattlePos;
    public BattlePosition enemyBattlePos;

    public BattleFieldView battleFieldView;
    
    Vector3 _minCoord;
    Vector3 _maxCoord;

    public int columnCount = 15;    // 유동적으로 바뀌어야 할 수 있으므로 여기에 보관

    BattleStage _battleStage;

    int _curBattleFieldIndex = 0;   // 추가 stage_000000 에서 차감 될 값
    
    Transform _transform;
    BattleEvent _battleEvent;

    public const int DefaultColumnCount = 5;    // wid
    public const int DefaultRowCount = 5;       // hei
    public const float WidthSize = 1f;
    public const float HeightSize = 2f;

    public const int DefaultMaxPosCount = (DefaultRowCount * DefaultColumnCount); // 전체 전투장 좌표 개수. 각 전장 길이만큼 acotr 위치 가능

    public Transform fieldTransform {
        get { return _transform; }
    }
    
    public BattleStage battleStage {
        get { return _battleStage; }
    }

    public Vector3 minCoord
    {
        get { return _minCoord; }
    }

    public Vector3 maxCoord
    {
        get { return _maxCoord; }
    }

    public int curBattleFieldIndex {
        get { return _curBattleFieldIndex; }
    }

    /// <summary>
    /// 이 전장에 배치될 적 정보 (배치 위치 index별)
    /// </summary>
    public readonly Dictionary<int, BattleActorData> actorDic = new Dictionary<int, BattleActorData>();
    
    ////////////////////////////////////////////////////////////////////////////////////
    public Camera fieldCamera
    {
        get { return (null != battleFieldView) ? battleFieldView.fieldCamera : null; }
    }

    #region public function
    public void InitBattleField(int battleIdx)
    {
        _curBattleFieldIndex = battleIdx;

        // The field starts hidden after init and must be activated elsewhere before use.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// _transform.forward와 다름. field 진행방향에 따라 다른 위치값
    /// </summary>
    /// <param name="actorType"></param>
    /// <returns></returns>
    public Vector3 GetForwardDir(ActorType actorType)
    {
        Vector3 dirPos = _transform.forward;

        if (actorType == ActorType.Player)
        {
            dirPos = _transform.right;
        }
        else
        {
            dirPos = -_transform.right;
        }

        return dirPos;
    }

    /// <summary>
    /// 설정된 전투진영 회전의 indexPos 좌표를 world position으로 얻기
    /// </summary>
    /// <param name="actorType"></param>
    /// <param name="startPosIndex"></param>
    /// <returns></returns>
    public Vector3 GetStartPosition(ActorType actorType, int startPosIndex, bool eventActor = false)
    {
   
        if (actorType == ActorType.Player)
        {
            if (null != playerBattlePos)
            {
                return playerBattlePos.GetStartPosition(startPosIndex, eventActor);
            }
        }
        else
        {
            if (null != enemyBattlePos)
            {
                return enemyBattlePos.GetStartPosition(startPosIndex, eventActor);
            }
        }

        // Without a BattlePosition for that side, the field origin is returned.
        return _transform.position;
    }

    /// <summary>
    /// field pos index for locationData.y
    /// </summary>
    /// <param name="fieldPosIndex"></param>
    /// <returns></returns>
    public Vector3 GetFieldPos(int fieldPosIndex)
    {
        Vector3 posCoord = _minCoord;

        if (IsValidFieldPosIndex(fieldPosIndex))
        {
            // Divides and mods by a literal 5 rather than DefaultColumnCount; keep them equal if
            // the constant changes. Index 12 gives x = min + 2.5, z = min + 5.
            posCoord.x += ((fieldPosIndex / 5) * WidthSize) + (WidthSize / 2f);
            posCoord.z += ((fieldPosIndex % 5) * HeightSize) + (HeightSize / 2f);
        }

        return posCoord;
    }

    public int GetFieldPosIndex(Vector3 actorPos)
    {
        // Measured from the transform position, which Awake copies into _minCoord, so this is the
        // inverse of GetFieldPos while the field has not moved.
        Vector3 posCoord = actorPos - _transform.position;

        // 개수
        int x = (int)(posCoord.x / WidthSize);
        int z = (int)(posCoord.z / HeightSize);
        int fieldPosIndex = x * 5 + z;

        return fieldPosIndex;
    }

    public bool IsValidFieldPosIndex(int idx)
    {
        // Bound uses columnCount, so with the default 15 valid indices are 0..74.
        return (0 <= idx && idx < this.columnCount * DefaultColumnCount);
    }

    /// <summary>
    ///  Filed 영역 좌표 안으로 설정하기
    /// </summary>
    /// <param name="_pos"></param>
    /// <returns></returns>
    public Vector3 GetClampPosition(Vector3 _pos)
    {
        Vector3 pos;
        // X keeps a 0.8 margin from each edge; a field narrower than 1.6 makes the lower bound
        // exceed the upper.
        pos.x = ExtendMath.Clamp(_pos.x, minCoord.x + 0.8f, maxCoord.x - 0.8f);
        pos.y = ExtendMath.Clamp(_pos.y, minCoord.y, maxCoord.y);
        pos.z = ExtendMath.Clamp(_pos.z, minCoord.z, maxCoord.z);
        return pos;
    }

    /// <summary>
    ///  Filed 영역 좌표 안으로 설정하기
    /// </summary>
    /// <param name="_pos"></param>
    /// <returns></returns>
    public Vector3 GetClampPosition(Vector3 _pos, float _expandX)
    {
        Vector3 pos;
        // A positive _expandX widens the x range by that amount on both sides, a negative one
        // narrows it.
        pos.x = ExtendMath.Clamp(_pos.x, minCoord.x + 0.8f - _expandX, maxCoord.x - 0.8f + _expandX);        
        pos.y = ExtendMath.Clamp(_pos.y, minCoord.y, maxCoord.y);
        pos.z = ExtendMath.Clamp(_pos.z, minCoord.z, maxCoord.z);
        return pos;
    }

    public void StartBattle()
    {
        StartBattleEvent();
    }

    /// <summary>
    /// battle handle에서 이 전장의 적을 받아 배치 정보를 채운다
    /// </summary>
    public void SetFieldActor(BattleHandle _handle, int _enemy_team_index)
    {
        actorDic.Clear();

        if (null == _handle)
        {
            return;
        }

        // map에 배치된 적이 없으면 handle이 가진 적 팀(대전 상대 등)을 배치한다
        List<BattleActorData> enemyList;
        if (false == _handle.FindFieldEnemy(_curBattleFieldIndex, out enemyList))
        {
            BattleActorDataGroup enemyGroup = _handle.GetEnemyActorGroup(_enemy_team_index);
            if (null == enemyGroup)
            {
                return;
            }

            enemyGroup.ApplySortRule(false);
            enemyList = enemyGroup.actorList;
        }

        for (int i = 0; i < enemyList.Count; ++i)
        {
            if (enemyList[i].IsValidActor())
            {
                actorDic[enemyList[i].fixedFieldPosIndex] = enemyList[i];
            }
        }
    }

    /// <summary>
    /// 전장의 전투 이벤트 시작 (battle handle이 정한 이벤트 그룹)
    /// </summary>
    public void StartBattleEvent()
    {
        if (null != _battleEvent && null != BattleHandle.GetCurrentBattleHandler<BattleHandle>())
        {
            _battleEvent.enabled = true;
            _battleEvent.StartEvent(BattleHandle.GetCurrentBattleHandler<BattleHandle>().GetBattleEventGroupID(_curBattleFieldIndex));
        }
    }

    /// <summary>
    /// scene에 배치된 전장이 없을 때 전장을 만든다.
    /// 전장은 x축으로 이어지고, 아군 진영은 전장 시작점, 적 진영은 전장 끝에서 DefaultColumnCount 만큼 앞에 놓인다.
    /// </summary>
    public static BattleField Create(Transform _parent, int _field_index)
    {
        GameObject fieldObject = new GameObject("battleField_" + _field_index);
        fieldObject.SetActive(false);

        Transform fieldTransform = fieldObject.transform;
        fieldTransform.SetParent(_parent);

        BattleField field = fieldObject.AddComponent<BattleField>();
        fieldTransform.localPosition = new Vector3(_field_index * field.columnCount * WidthSize, 0f, 0f);
        field.playerBattlePos = CreateBattlePosition(fieldTransform, ActorType.Player, 0f);
        field.enemyBattlePos = CreateBattlePosition(fieldTransform, ActorType.Enemy, (field.columnCount - DefaultColumnCount) * WidthSize);
        fieldObject.AddComponent<BattleEvent>();

        fieldObject.SetActive(true);
        return field;
    }

    static BattlePosition CreateBattlePosition(Transform _field_transform, ActorType _actor_type, float _x)
    {
        GameObject posObject = new GameObject(_actor_type + "BattlePos");
        posObject.transform.SetParent(_field_transform);
        posObject.transform.localPosition = new Vector3(_x, 0f, 0f);

        BattlePosition battlePos = posObject.AddComponent<BattlePosition>();
        battlePos.actorType = _actor_type;
        return battlePos;
    }

    /// <summary>
    /// 전용 이벤트, 이벤트 배틀 플레이 중에만 동작하는 내용 정지
    /// </summary>
    public void StopBattleEvent()
    {
        // Stopping also disables the event, so later calls and IsCompulsoryEventProcessing see it
        // as finished.
        if (null != _battleEvent && _battleEvent.enabled)
        {
            _battleEvent.StopEvent();
            _battleEvent.enabled = false;
        }
    }
    
    public bool IsCompulsoryEventProcessing()
    {
        return (null != _battleEvent && _battleEvent.enabled) ? _battleEvent.IsCompulsoryEventProcessing() : false;
    }

    /// <summary>
    /// forece camera
    /// </summary>
    public void OnForceCamera()
    {
        if (null != battleFieldView)
        {
            battleFieldView.OnForceCamera();
        }
    }

    public void OnMoveCamera()
    {
        if (null != battleFieldView)
        {
            battleFieldView.OnMoveCamera(GameDB.FixedNextBattleFieldMoveSpeed);
        }
    }

    public bool IsMovingCamera()
    {
        if (null != battleFieldView)
        {
            return battleFieldView.isMovingCamera;
        }

        return false;
    }
    #endregion

    #region private, protected function
    void Awake()
    {
        _transform = transform;
        _battleEvent = GetComponent<BattleEvent>();
        
        // Bounds are fixed once in Awake from the position at that time; moving the field
        // afterwards leaves minCoord and maxCoord stale.
        _maxCoord = _minCoord = _transform.position;
        // With the default 15 columns the field spans 15 units in x and 10 in both y and z.
        _maxCoord.x += columnCount * WidthSize;//scale
        _maxCoord.y += (DefaultRowCount * HeightSize);//scale 임시로 (WidthSize * scale) 을 BattleFieldManager 에서 하고 있음
        _maxCoord.z += (DefaultRowCount * HeightSize);

        {
            // 자식 정보를 우선 할 것이 더 정확한 정보를 output 해줌
            // 부모 object가 변경 되면 자식 object가 영향을 받을 수 있으므로
            _battleStage = GetComponentInParent<BattleStage>();
    
            if ((null == _battleStage) && Debug.isDebugBuild)
            {
                Debug.LogWarning("invalid BattleStage");
            }
        }

        if (null == playerBattlePos || null == enemyBattlePos)
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogError("invalid battleField("+name+")");
            }
        }
    }
    #endregion
}
