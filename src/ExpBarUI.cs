/*
 * Draws an experience bar with two layers: the current level's bar and a bar for the next state
 * that is animated toward a target. Init sets the current values and clears any next state.
 * SetLimit caps level and experience and should come before Init, since Init already uses the
 * limit for the level text. Each PlayNextState animates from the previous target (or from the
 * current values the first time) to the new one, treating the gauge as level plus fraction so
 * several level-ups roll the bar over. The max-level text replaces the number and percentage at
 * the limit.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public partial class ExpBarUI : MonoBehaviour
{
    /// <summary>
    /// Shown in place of a level number or percentage at the limit.
    /// </summary>
    static string MAX_EXP_STRING = "最大";

    public Image    
                    curBarImage;
    public Text	    
                    curLevelText;
    public Text     
                    curExpText;
    public Text     
                    curExpPercent;

    public Image    
                    nextBarImage;
    public Text	    
                    nextLevelText;
    public Text	    
                    nextExpText;
    public Text     
                    nextLevelExpText;


    /// <summary>
    /// Passed back through eventEndExpMotion so listeners can tell which actor finished.
    /// </summary>
    ulong _actorSerialID;

    int     _curLevel;
    int     _curExp;
    int     _curMinExp;
    int     _curMaxExp;

    /// <summary>
    /// Zero means no limit, since each check requires these to be positive.
    /// </summary>
    int     _limitLevel;
    int     _limitMinExp;
    int     _limitMaxExp;

    IEnumerator _motionProcess;

    RectTransform _curBarTransform;
	RectTransform _nextBarTransform;

    /// <summary>
    /// False until the first PlayNextState after Init, so that call starts from the current values.
    /// </summary>
    bool _isExistNextState = false;
    int _nextLevel = 0;
    int _nextExp = 0;
    int _nextMinExp = 0;
    int _nextMaxExp = 0;

    /// <summary>
    /// Where the running animation starts: the current values at first, then the previous target.
    /// </summary>
    int _beforeNextLevel = 0;
    int _beforeNextExp = 0;
    int _beforeNextMinExp = 0;
    int _beforeNextMaxExp = 0;

    /// <summary>
    /// Used as a rate, not a duration: with 2 the factor reaches 1 after about 0.5 seconds.
    /// </summary>
    float _motionTransTime = 0;

    /// <summary>
    /// Raised by the immediate path of PlayNextState and at the end of the increase animation.
    /// </summary>
    public event Action<ulong> eventEndExpMotion;

    void Awake()
    {
		if( null != curBarImage )
			_curBarTransform = curBarImage.rectTransform;

		if( null != nextBarImage )
			_nextBarTransform = nextBarImage.rectTransform;
    }

    public void Init( ulong _actor_serial, int _cur_level, int _cur_exp, int _min_exp, int _max_exp, bool _awakeLevel = false)
    {
        _actorSerialID = _actor_serial;
        Init( _cur_level, _cur_exp, _min_exp, _max_exp, _awakeLevel);
    }

    public void Init( int _cur_level, int _cur_exp, int _min_exp, int _max_exp, bool _awakeLevel = false)
    {
        _curLevel = _cur_level;
        _curExp = _cur_exp;
        _curMinExp = _min_exp;
        _curMaxExp = _max_exp;

        ClearNextState();

		UpdateCurState(_awakeLevel);
    }

    /// <summary>
    /// Shows the current level (the max text at the limit, except for an awake level), exp and
    /// gauge.
    /// </summary>
    void UpdateCurState( bool _awakeLevel )
    {
        if( null != curLevelText )
        {
            // An awake level always shows its number; otherwise reaching a positive limit shows
            // the max text.
            curLevelText.text = ( false == _awakeLevel && 0 < _limitLevel && _limitLevel <= _curLevel ) ? MAX_EXP_STRING : _curLevel.ToString();
        }

        if( null != curExpText )
        {
            curExpText.text = string.Format( "{0}/{1}", _curExp, _curMaxExp );
        }

        float _ratio = ExtendMath.GetRatio( _curExp, _curMinExp, _curMaxExp );
        SetCurGuage( _ratio );
        SetCurPercent( _ratio );
        SetCurBarActive( true );
    }

    public void SetLimit( int _level, int _min_exp, int _max_exp )
    {
        _limitLevel = _level;
        _limitMinExp = _min_exp;
        _limitMaxExp = _max_exp;
    }

    public void PlayNextState( int _new_next_level, int _new_next_exp, int _new_min_exp, int _new_max_exp, float _trans_time = 2f)
    {
		// A repeated identical target is ignored, so a running animation is not restarted.
		if( _nextLevel == _new_next_level && _nextExp == _new_next_exp &&
            _nextMinExp == _new_min_exp && _nextMaxExp == _new_max_exp)
			return;
		
		SetData( _new_next_level, _new_next_exp, _new_min_exp, _new_max_exp, _trans_time );
		
		// The sign of the experience change picks the animation; with no change or a rate of 0,
		// the bar is set at once and the end event fires right away.
		int _factor_exp = _nextExp - _beforeNextExp;
		if( 0f < _motionTransTime && 0 != _factor_exp )
		{
			if( 0 < _factor_exp )
			{
				_motionProcess = OnProcess_Increase();
			}
			else
			{
				_motionProcess = OnProcess_Decrease();
			}

			StartCoroutine( _motionProcess );
		}
		else
		{
			SetNextExpUI();
			
			if( null != eventEndExpMotion )
			{
				eventEndExpMotion( _actorSerialID );
			}
        }
    }

	public void PlayNextStateNoAni( int _new_next_level, int _new_next_exp, int _new_min_exp, int _new_max_exp, float _trans_time = 2f )
	{
		if( _nextLevel == _new_next_level && _nextExp == _new_next_exp &&
			_nextMinExp == _new_min_exp && _nextMaxExp == _new_max_exp )
			return;

		SetData( _new_next_level, _new_next_exp, _new_min_exp, _new_max_exp, _trans_time );

		// Sets the final state at once with max handling and raises no end event.
		SetNextExpUI( true );		
	}

	//무한탑처럼 연출이 없을 경우 최대가 되었는지 구분한다.
	void SetNextExpUI( bool _isMax = false )
	{
		// The current bar stays visible at the level limit, or when the target level is not above
		// the current level.
		bool Is_on = _curLevel == _limitLevel ? true : _nextLevel <= _curLevel;
		SetCurBarActive( Is_on );

		SetNextLevelText( _nextLevel );
		SetNextExpText( _nextExp );

		float _ratio = ExtendMath.GetRatio( _nextExp, _nextMinExp, _nextMaxExp );
		// With _isMax, a reached maximum forces a full bar, so a tower result at the limit shows 1
		// whatever the raw ratio.
		_ratio = _isMax ? (CheckMaxLevel(_isMax) ? 1f : _ratio) : _ratio;

		SetNextGuage( _ratio, _isMax );
	}

    void SetData( int _new_next_level, int _new_next_exp, int _new_min_exp, int _new_max_exp, float _trans_time)
    {
        // A running animation is stopped before its start and target values are replaced.
        StopMotionProcess();

		if( false == _isExistNextState )
        {
            _isExistNextState   = true;

            SetBeforNextData( _curLevel, _curExp, _curMinExp, _curMaxExp );
        }
        else
        {

            // Chained calls start from the last target, so the bar continues from where the
            // previous motion aimed.
            SetBeforNextData( _nextLevel, _nextExp, _nextMinExp, _nextMaxExp );

			// Once the start level differs from the current level, the current bar is hidden.
			if( _curLevel != _beforeNextLevel )
			{
				SetCurBarActive( false );
			}
		}

        SetNextData( _new_next_level, _new_next_exp, _new_min_exp, _new_max_exp );

        // A target past the positive experience cap is replaced by the limit's level and exp
        // range. For example, with cap 1000 a target of 1200 becomes 1000 at the limit level.
        if (0 < _limitMaxExp && _limitMaxExp < _nextExp)
        {
            SetNextData(_limitLevel, _limitMaxExp, _limitMinExp, _limitMaxExp);
        }

        _motionTransTime    = _trans_time;

		SetNaxtBarActive( true );
	}
    void SetBeforNextData( int _level, int _exp, int _min_exp, int _max_exp )
    {
        _beforeNextLevel    = _level;
        _beforeNextExp      = _exp;
        _beforeNextMinExp   = _min_exp;
        _beforeNextMaxExp   = _max_exp;
    }

    void SetNextData(int _level, int _exp, int _min_exp, int _max_exp)
    {
        _nextLevel      = _level;
        _nextExp        = _exp;
        _nextMinExp     = _min_exp;
        _nextMaxExp     = _max_exp;
    }

    void ClearNextState()
    {
        _isExistNextState   = false;

        _nextLevel          = 0;
        _nextExp            = 0;
        _nextMinExp         = 0;
        _nextMaxExp         = 0;

        _beforeNextLevel    = 0;
        _beforeNextExp      = 0;
        _beforeNextMinExp   = 0;
        _beforeNextMaxExp   = 0;

        StopMotionProcess();

		// The next bar stays hidden until SetData turns it on.
		SetNaxtBarActive( false );
    }

    void StopMotionProcess()
    {
        if (null != _motionProcess)
        {
            StopCoroutine( _motionProcess );
            _motionProcess = null;
        }
    }

    IEnumerator OnProcess_Increase()
    {
        float _start_guage	= ExtendMath.GetRatio(_beforeNextExp, _beforeNextMinExp, _beforeNextMaxExp);
        float _goal_guage	= ExtendMath.GetRatio(_nextExp, _nextMinExp, _nextMaxExp);
        // Each level gained adds 1, so a start ratio of 0.4 at level 5 toward 0.25 at level 7 runs
        // the gauge from 0.4 to 2.25.
        _goal_guage += (_nextLevel - _beforeNextLevel);
        bool _is_off_curbar = false;

        float _factor = 0;
        while( _factor < 1f )
        {
            // The factor is clamped so the last frame lands exactly on the target.
            _factor += Time.deltaTime * _motionTransTime;
            _factor = ExtendMath.Clamp01(_factor);

            float _effect_factor = ExtendMath.EaseOutCirc( 0, 1, _factor );
            int _exp = ExtendMath.Lerp( _beforeNextExp, _nextExp, _effect_factor );
            SetNextExpText( _nextExp);

            float _guage_value = ExtendMath.Lerp( _start_guage, _goal_guage, _effect_factor );
            // The whole part of the gauge is the levels gained. At the exact max exp, one level is
            // taken back so a full bar shows instead of an empty bar one level up.
            int _over_level = (int)_guage_value;
            if( _exp == _nextMaxExp )
                _over_level--;


            SetNextLevelText( _beforeNextLevel + _over_level );
            // The fraction left fills the bar; at 2.25 over level 5 that is level 7 at a quarter
            // fill.
            float _ratio = _guage_value - _over_level;

			SetNextGuage( _ratio, false );


            // The current bar is hidden only once, when the gauge first passes a level boundary.
            if (false == _is_off_curbar)
            {
                if( 0 < _over_level )
                {
                    _is_off_curbar = true;
					SetCurBarActive( false );
				}
			}

            yield return null;
        }

		_motionProcess = null;

		if( null != eventEndExpMotion )
			eventEndExpMotion( _actorSerialID );
	}

    IEnumerator OnProcess_Decrease()
    {
        float _start_guage	= ExtendMath.GetRatio(_beforeNextExp, _beforeNextMinExp, _beforeNextMaxExp);
        float _goal_guage	= ExtendMath.GetRatio(_nextExp, _nextMinExp, _nextMaxExp);
        // Levels lost are added to the start, so going from 0.3 at level 6 to 0.8 at level 5 runs
        // the gauge from 1.3 down to 0.8.
        _start_guage += (_beforeNextLevel - _nextLevel);
        bool _is_on_curbar = false;

        float _factor = 0;
        while( _factor < 1f )
        {
            _factor += Time.deltaTime * _motionTransTime;
            _factor = ExtendMath.Clamp01(_factor);

            float _effect_factor    = ExtendMath.EaseOutCirc(0, 1, _factor);
            int _exp                = ExtendMath.Lerp(_beforeNextExp, _nextExp, _effect_factor);
            SetNextExpText( _exp );

            float _guage_value      = ExtendMath.Lerp(_start_guage, _goal_guage, _effect_factor);
            int _over_level         = (int)_guage_value;
            if (_exp == _nextMaxExp)
                _over_level--;
            // The level shown counts up from the target level by the whole part still left.
            int _level              = _nextLevel + _over_level;

            SetNextLevelText(_level);
			float _ratio = _guage_value - _over_level;

			SetNextGuage( _ratio);

			if (false == _is_on_curbar)
			{
				// The current bar returns once the shown level falls back to the current level.
				if (_level == _curLevel)
				{
					_is_on_curbar = true;
					SetCurBarActive( true );
				}
			}

			yield return null;
        }

		// This path clears the coroutine but raises no end event.
		_motionProcess = null;
	}

	void SetCurBarActive( bool _is_on )
	{
		if( null != curBarImage )
		    curBarImage.enabled = _is_on;
	}

	void SetNaxtBarActive( bool _is_on )
	{
		if( null != nextBarImage )
			nextBarImage.enabled = _is_on;
	}

    void SetNextLevelText( int _value )
    {
        if (null != nextLevelText)
        {       
            // Levels at or past a positive limit show the max text instead of a number.
            if( 0 < _limitLevel && _limitLevel <= _value )
            {
                nextLevelText.text = MAX_EXP_STRING;
            }
            else
            {
				nextLevelText.text = _value.ToString();
			}

        }
    }

    void SetNextExpText( int _value )
    {
        if (null != nextExpText)
        {
			int _factor = 0;

			// Once a positive limit minimum is reached, the text shows the gap from current exp to
			// that minimum, or 0 if current exp is already past it.
			if( 0 < _limitMinExp && _limitMinExp <= _value )
			{
				_factor = _limitMinExp <= _curExp ? 0 : _limitMinExp - _curExp;

				nextExpText.text = "+ " + _factor.ToString();
			}
			else
			{
				// Otherwise it shows the signed change from current exp: current 500 shows "+ 300"
				// for 800 and "- 200" for 300.
				_factor = _value - _curExp;
				if( 0 <= _factor )
				{
					nextExpText.text = "+ " + _factor.ToString();
				}
				else
				{
					nextExpText.text = "- " + Mathf.Abs( _factor ).ToString();
				}
			}
		}
	}

	void SetNextGuage(float _ratio, bool _isMax = false)
    {
		if (null != nextBarImage)
		{
			nextBarImage.fillAmount = _ratio;
		}

		// The percentage text always follows the next bar's fill.
		SetCurPercent(_ratio, _isMax);
    }

    void SetCurGuage( float _ratio )
    {
        if( null != curBarImage )
        {
            curBarImage.fillAmount  = _ratio;
        }
    }

	void SetCurPercent( float _ratio, bool _isMax = false )
    {
        if( null != curExpPercent )
        {
			string _str = string.Empty;
			

			if (CheckMaxLevel(_isMax))
			{
				_str = "最大";
			}
			else
			{
				// Truncated, not rounded, and a full bar shows 99: 0.456 shows "45%", 1.0 shows
				// "99%".
				float _calcValue = _ratio * 100f;
				_str = 1f <= _ratio ? ("99")+"%" : ((int)_calcValue).ToString()+"%";
			}

            curExpPercent.text  = _str;
        }
    }

	bool CheckMaxLevel(bool _isMax)
	{
		// Only the no-animation path can report the maximum; otherwise this returns false.
		if (_isMax) 
		{
			//최대 레벨일 경우
			if (_curLevel == _limitLevel)
				return true; 

			//최대레벨 보다 낮고 다음 레벨이 최대 레벨일 경우
			if (_nextLevel == _limitLevel && _nextMinExp <= _nextExp && _nextExp <= _nextMaxExp)
				return true; 
		}
		return false;
    }
}
