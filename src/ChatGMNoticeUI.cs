/*
 * Keeps a second panel's top edge just below the notice list: after the base sizes the content,
 * the target's top offset becomes minus the visible content height.
 */
using UnityEngine;

public class ChatGMNoticeUI : ChatListUI
{
	public RectTransform resizeTargetTransform = null;

	protected override void UpdateContentSize()
	{
		base.UpdateContentSize();

		if(null != contentTransform && null != resizeTargetTransform)
		{
			Rect rect = contentTransform.rect;
			// Content 100 high and scrolled up by 20 gives 80, so the target's top edge sits 80
			// below its anchor.
			float parentHeight = rect.height - contentTransform.anchoredPosition.y;
			Vector2 offsetMax = resizeTargetTransform.offsetMax;
			offsetMax.y = -parentHeight;
			resizeTargetTransform.offsetMax = offsetMax;
		}
	}
}
