/*
 * Drives a card-shaped reward object through the RewardObject step hooks. It spins the idle card,
 * moves it with a bounce and grows its scale, then swaps between the idle, move and open card
 * objects as the step changes. Enabling hides all three cards. Release hides the render camera,
 * destroys any loaded hero model and name board, and clears the actor script.
 */
using GDS_ClientDefine;
using UnityEngine;
using UnityEngine.UI;

public partial class RewardObject_Actor : RewardObject
{
    /// <summary>
    /// During the spin the card turns from 720 to 90 degrees about Y with an ease-in, so it ends a
    /// quarter turn from rest.
    /// </summary>
    private const float START_ROT_DEGREE = 720f;
    private const float GOAL_ROT_DEGREE = 90f;

    public Camera renderTargetCamera = null;

    public MeshRenderer cardMeshRenderer = null;

    public Transform actorPosTransform = null;

    public GameObject cardIdle;
    public GameObject cardMove;
    public GameObject cardOpen;
    public Transform _idleTransform;
    private GDS_Actor _actorScript = null;
    private ActorModelController _modelController = null;
    private ActorNameBoard _nameBoard = null;

    public float nameBoardScale = 0.7f;
    public float nameBoardPosY = -2.7f;

    protected override float GetStartScale()
    {
        return 0.2f;
    }
    protected override float GetGoalScale()
    {
        return 1.2f;
    }
    protected override float GetZoomTransTime()
    {
        return 2f;
    }
    protected override float GetObjectGoalOffsetY()
    {
        return 0f;
    }

    protected override void Awake_Object()
    {
        if (null != cardIdle)
        {
            // Caches the idle card's transform, which UpdateGenMovement rotates. Without cardIdle,
            // the spin is skipped.
            _idleTransform = cardIdle.GetComponent<Transform>();
        }
    }
    protected override void OnEnable_Object()
    {
        HideCard();
    }
    protected override void Release_Object()
    {
        if (null != renderTargetCamera)
        {
            renderTargetCamera.gameObject.SetActive(false);            
        }
        UnloadModel();
        _actorScript = null;
    }

    protected override void UpdateGenMovement(float _factor)
    {
        if (null != _idleTransform)
        {
            float rot_degree = ExtendMath.EaseInCirc(START_ROT_DEGREE, GOAL_ROT_DEGREE, _factor);
            _idleTransform.localRotation = Quaternion.Euler(0, rot_degree, 0);
        }
    }
    protected override Vector3 GetPosition_MoveState(Vector3 _start_pos, Vector3 _goal_pos, float _factor)
    {
        // EaseOutBounce reshapes the factor into a 0 to 1 fraction before the straight lerp, so
        // only the timing bounces, not the path.
        return ExtendMath.Lerp(_start_pos, _goal_pos, ExtendMath.EaseOutBounce(0f, 1f, _factor));
    }
    protected override Vector3 GetScale_MoveState(float _start_scale, float _goal_scale, float _factor)
    {
        float target_scale = ExtendMath.EaseOutCirc(_start_scale, _goal_scale, _factor);
        return new Vector3(target_scale, target_scale, target_scale);
    }
    /// <summary>
    /// Idle shows only the idle card. Move and Open each hide the previous step's card and show
    /// their own, so steps must arrive in Idle, Move, Open order.
    /// </summary>
    protected override void OnChangedStep(RewardObjectStep _cur_step)
    {
        switch (_cur_step)
        {
            case RewardObjectStep.Idle:
                cardIdle.SetActive(true);
                break;
            case RewardObjectStep.Move:
                cardIdle.SetActive(false);
                cardMove.SetActive(true);
                break;
            case RewardObjectStep.Open:
                cardMove.SetActive(false);
                cardOpen.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Hides all three cards, so nothing shows until the first step change.
    /// </summary>
    private void HideCard()
    {
        cardIdle.SetActive(false);
        cardMove.SetActive(false);
        cardOpen.SetActive(false);

    }

    /// <summary>
    /// Releases the hero model and its name board.
    /// </summary>
    private void UnloadModel()
    {
        if (null != _modelController)
        {
            _modelController.Release();
            // The fields are nulled after destroying, so a repeated unload does nothing.
            Destroy(_modelController.gameObject);
            _modelController = null;
        }

        if (null != _nameBoard)
        {
            Destroy(_nameBoard.gameObject);
            _nameBoard = null;
        }
    }
}
