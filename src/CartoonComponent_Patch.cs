/*
 * Patch-download cartoon. Progress is stored as 0 to 1, and until it reaches 1 the progress object
 * shows while the exit button and end-of-download object stay hidden; at 1 this flips. Replays
 * show the exit button and hide both download indicators.
 */
using UnityEngine;
using UnityEngine.UI;

public class CartoonComponent_Patch : CartoonComponent {
	private const bool USE_SKIP = false;

	#region Interface
	public Text progressText;
	public Image progressBar;

	public GameObject downloadProgress;
	public Image downloadProgressBar;
	
	public GameObject EndDownload;
	public GameObject ProgressObject;
	#endregion

	CartoonComponent_Patch() : base(CartoonType.Patch) { }

	float _download_progress; // (0.0 < x < 1.0f) = Downloading , (x >= 1.0f) = Finished

	#region CartoonComponent Event

	protected override bool IsShow_ExitButton()
	{
		if(IsFromReplay)
			return true;

		return IsFinish_Download();
	}

	bool IsShow_EndDownloadText()
	{
		if(IsFromReplay)
			return false;

		return IsFinish_Download();
	}

	bool IsShow_ProgressObject()
	{
		if(IsFromReplay)
			return false;

		return !(IsFinish_Download());
	}

	bool IsFinish_Download()
	{
		return (_download_progress >= 1.0f);
	}

	protected override void UpdateButtonState()
	{
		base.UpdateButtonState();

		if ( IsValidCartoon() )
		{
			UIMgr.SetActive(EndDownload, IsShow_EndDownloadText());
			UIMgr.SetActive(ProgressObject, IsShow_ProgressObject());
		}
	}

	void SetProgress(float value)
	{
		_download_progress = value;
		
		if(null != progressText) {
			float percent = value * 100;
			// The percent is truncated, so 0.456 shows 45%.
			progressText.text = ((int)percent).ToString()+"%";

			if(IsFinish_Download())
				UpdateButtonState();
		}
		
		if(null != progressBar)
			progressBar.fillAmount = value;
	}

	void SetDownloadProgress(float value)
	{
		// The second bar shows only strictly between 0 and 1, so both 0 and a finished 1 hide it.
		bool _show = ( (value > 0f) && (value < 1f) ) ? true : false;
		SetVisible_DownloadProgress(_show);

		if(null != downloadProgressBar)
			downloadProgressBar.fillAmount = value;
	}
	#endregion

	void SetVisible_DownloadProgress(bool isShow)
	{
		if(null != downloadProgress)
			downloadProgress.SetActive(isShow);
	}
}
