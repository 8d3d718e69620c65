using UnityEngine;

/// <summary>
/// 캐릭터 핸들러
/// </summary>
public abstract class ActorHandle : IActorHandle
{
    private ActorHandleType _handleType;
    private Actor _owner;

    /// <summary>
    /// 초기화
    /// </summary>
    /// <param name="owner">소유자</param>
    /// <param name="handleType">캐릭터 핸들러 유형</param>
    public ActorHandle( Actor owner, ActorHandleType handleType )
    {
        _owner = owner;
        _handleType = handleType;
    }

    /// <summary>
    /// 캐릭터 소유자
    /// </summary>
    public Actor owner
    {
        get { return _owner; }
    }

    /// <summary>
    /// 캐릭터 핸들 유형
    /// </summary>
    public ActorHandleType handleType
    {
        get { return _handleType; }
    }

    /// <summary>
    /// 객체가 초기화되면 실행된다.
    /// </summary>
    public abstract void Awake();

    /// <summary>
    /// 캐릭터 데이터를 초기화 한다.
    /// - 리소스 재사용 가능하게 초기화 한다.
    /// </summary>
    public abstract bool Init();

    /// <summary>
    /// 캐릭터 데이터 해제.
    /// </summary>
    public abstract void Release();

    /// <summary>
    /// 캐릭터 데이터 갱신
    /// </summary>
    /// <param name="_delta_time">지연 시간</param>
    public abstract void Update(float _delta_time);

    /// <summary>
    /// 캐릭터 데이터를 제거한다.
    /// - 리소스를 해제한다.
    /// </summary>
    public abstract void Destory();
}
