/*
 * Rescales a widget once, in Awake, for the current screen. A width limit scaled by DPI is divided
 * by the screen width, and the result is fed to two curves: one gives the widget's scale, the
 * other an extra shift for its left and right anchors.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class UIResponsive : MonoBehaviour 
{
	private UIWidget uiWidget;

	[Tooltip("Max value to low resolutions")]
	public AnimationCurve scaleCurve;
	public AnimationCurve adjustAnchorsCurve;

	private UIRect.AnchorPoint originalTopAnchor;
	private UIRect.AnchorPoint originalBottomAnchor;
	private UIRect.AnchorPoint originalLeftAnchor;
	private UIRect.AnchorPoint originalRightAnchor;

	private Vector2 screenSize;
	private float screenDPI;

	[Header("Adjust Widget")]
	public bool adjustToLeft;
	public bool adjustToRight;
	public int screenWidthLimit = 500;

	public int leftAnchorAdjust = 90;
	public int rightAnchorAdjust = -30;

	void Awake () 
	{
		uiWidget = GetComponent<UIWidget>();
		uiWidget.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;

		originalBottomAnchor = uiWidget.bottomAnchor;
		originalLeftAnchor = uiWidget.leftAnchor;
		originalRightAnchor = uiWidget.rightAnchor;
		originalTopAnchor = uiWidget.topAnchor;

		screenSize = NGUITools.screenSize;
		// A reported DPI of 0 becomes 1, which turns the default limit of 500 into 5.
		screenDPI = Mathf.Clamp(Screen.dpi, 1, Mathf.Infinity);

		// Overwrites the public field. For example, 500 at 200 dpi becomes 1000, and on a
		// 2000-pixel-wide screen the curves are then evaluated at 0.5.
		screenWidthLimit = Mathf.RoundToInt(screenWidthLimit * (screenDPI * 0.01f));
		
		float scaleValue = scaleCurve.Evaluate(screenWidthLimit / screenSize.x);
		float evalAdjustAnchorsCurve = adjustAnchorsCurve.Evaluate(screenWidthLimit / screenSize.x);

		int leftAnchorValue = Mathf.RoundToInt(originalLeftAnchor.absolute * scaleValue);
		int rightAnchorValue = Mathf.RoundToInt(originalRightAnchor.absolute * scaleValue);
		
		float adjustToLeftValue = leftAnchorValue + (leftAnchorAdjust * evalAdjustAnchorsCurve);
		float adjustToRightValue = rightAnchorValue + (rightAnchorAdjust * evalAdjustAnchorsCurve);

		uiWidget.gameObject.transform.localScale = Vector3.one * scaleValue;

		// With adjusting on, a side gets its scaled offset plus its adjust value times the second
		// curve. For example, an offset scaled to 20, plus 90 times a curve value of 0.5, gives
		// 65.
		uiWidget.leftAnchor.absolute = (adjustToLeft) ? Mathf.RoundToInt(adjustToLeftValue) : leftAnchorValue;
		uiWidget.rightAnchor.absolute = (adjustToRight) ? Mathf.RoundToInt(adjustToRightValue) : rightAnchorValue;	
		uiWidget.topAnchor.absolute = Mathf.RoundToInt(originalTopAnchor.absolute * scaleValue);
		uiWidget.bottomAnchor.absolute = Mathf.RoundToInt(originalBottomAnchor.absolute * scaleValue);
	}
}
