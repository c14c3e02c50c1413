/*
 * Immediate-mode GUI slider whose range is symmetric and can be edited while it runs. The caller
 * passes the current value to onGUI every frame and keeps the returned value. The widget starts
 * collapsed as a single button; pressing it shows a titled slider with a numeric field, and the
 * title button toggles an options row for clearing the value, editing the range and length, and
 * hiding the slider again. resetPos computes every rectangle from position, type and length, so
 * each setter and any real length change calls it.
 */
using UnityEngine;

public class BW_Slider {
	#region 显示属性
	public static float GUI_TEXT_WIDTH = 60;
	public static float GUI_TITLE_WIDTH = 40;
	private static float GUI_OPT_WIDTH = 40;
	public static float GUI_HEIGHT = 20;
	private static float GUI_OPT_HEIGHT = 20;
	/// <summary>
	/// The type field is a bool compared against these two constants, so vertical is true and
	/// horizontal is false.
	/// </summary>
	public static bool GUI_TYPE_VETICAL = true;
	public static bool GUI_TYPE_HORIZONTAL = false;
	#endregion

	private Vector2 position;
	public float range;//滑动条的范围([-range,range])
	private bool type;//滑动条的类型（水平、垂直）
	private float length;//滑动条的长度(包括高度？)
	private float tmpLength;//滑动条的临时长度（花式调节滑动条长度）
	public string title;	//滑动条的标签标题
	public float value;	//滑动条的值

	#region 显示位置
	private Rect zeroPos;
	private Rect rangeTitlePos;
	private Rect lengthTitlePos;
	private Rect rangePos;
	private Rect lengthPos;
	private Rect textPos;
	private Rect sliderPos;
	private Rect switchPos;
	private Rect titlePos;
	private Rect cancelSliderPos;
	private Rect typeSwitchPos;
	#endregion

	#region 显示字体格式
	//zero pos--------
	//slider pos
	//
	//  [title][text]
	//
	//--------range pos

	private bool sliderFlag;//显示滑动条的标志位
	private bool optionFlag;//显示可选项的标志位
	private GUIStyle fontStyle;	//显示字体的样式
	private string valueText, rangeText, lengthText;	//输入框里的文本（保留未完成的输入，如"-"、"1."）

	public void init (float posX, float posY, bool initType, float initLength, float initRange, string initTitle) {
		position.x = posX; position.y = posY;
		type = initType;
		tmpLength = length = initLength;
		range = initRange;
		title = initTitle;
		resetPos ();
		fontStyle = new GUIStyle ();
		fontStyle.alignment = TextAnchor.MiddleRight;
	}
	//每帧调用，绘制IMGUI
	public float onGUI (float newValue) {
		value = newValue;
		// sliderFlag starts false, so until the switch button is pressed only the title button is
		// drawn.
		if (sliderFlag) {
			if (GUI.Button(titlePos, title)) {
				optionFlag = !optionFlag;
			}
			if (type == GUI_TYPE_HORIZONTAL) {
				value = GUI.HorizontalSlider (sliderPos, value, -range, range);
			} else {
				value = GUI.VerticalSlider (sliderPos, value, -range, range);
			}
			// The text field runs after the slider, so typing can override a drag made in the same
			// frame.
			value = textField (textPos, value, ref valueText);
			if (optionFlag) {
				//options
				if (GUI.Button (zeroPos, "clear")) {
					value = 0;
				}
				GUI.Label (rangeTitlePos, "range", fontStyle);
				range = textField (rangePos, range, ref rangeText);
				GUI.Label (lengthTitlePos, "length", fontStyle);
				tmpLength = textField (lengthPos, tmpLength, ref lengthText);
				// Relayout happens only when the typed length moves more than 10 pixels from the
				// current length: 200 to 205 is ignored, 200 to 215 relayouts. resetPos may then
				// clamp length, while tmpLength keeps the typed value.
				if (Mathf.Abs (tmpLength - length) > 10) {
					length = tmpLength;
					resetPos ();
				}
				if (GUI.Button (cancelSliderPos, "hide")) {
					//切换选项
					sliderFlag = false;
				}
			}
		} else {
			if (GUI.Button (switchPos, title)) {
				//切换显示滑动条
				sliderFlag = true;
			}
		}
		return value;
	}
	//数字输入框：文本表示别的数时换成该数；文本不是数字时数值不变
	private float textField (Rect pos, float number, ref string text) {
		float parsed;
		// Text that still parses to the same number is left alone. Text that parses to a different
		// number, because the value changed by dragging or clear, is rewritten. Unparsable text
		// such as "-" or an empty field is kept so typing can go on, and the number is returned
		// unchanged. The caller must pass the returned value back in, or the text is reset on the
		// next frame.
		if (text == null || (float.TryParse (text, out parsed) && parsed != number)) {
			text = number.ToString ();
		}
		text = GUI.TextField (pos, text);
		return float.TryParse (text, out parsed) ? parsed : number;
	}

	//重新布局GUI
	public void resetPos () {
		//Left or Up
		float right;
		if (type == GUI_TYPE_VETICAL) {
			// Space left from the anchor to the bottom or right screen edge; for example, a
			// horizontal slider at x=700 on an 800-wide screen is limited to a length of 100.
			right = Screen.height - position.y;
		} else {
			right = Screen.width - position.x;
		}
		if (length >= right) {
			length = right;
		}
		//1
		float zero;
		// The title button and the collapsed switch button share one rectangle at the anchor, so
		// they replace each other on screen.
		zero = position.x;		titlePos.x = zero;		switchPos.x = zero;
		zero = position.y;		titlePos.y = zero;		switchPos.y = zero;
		zero = GUI_TITLE_WIDTH;titlePos.width = zero; switchPos.width = zero;
		zero = GUI_HEIGHT;	    titlePos.height = zero;	switchPos.height = zero;
		//2
		if (type == GUI_TYPE_HORIZONTAL) {
			//x
			sliderPos.x = titlePos.x + titlePos.width;
			sliderPos.y = position.y;
			// The slider fills what the title and text leave: length 200 gives 200-40-60 = 100,
			// and the text field starts 140 pixels right of the anchor.
			sliderPos.width = length - GUI_TITLE_WIDTH - GUI_TEXT_WIDTH;
			sliderPos.height = GUI_HEIGHT;
			textPos.x = sliderPos.x + sliderPos.width;
			textPos.y = position.y;
			textPos.width = GUI_TEXT_WIDTH;
			textPos.height = GUI_HEIGHT;
			zero = GUI_OPT_WIDTH;
			cancelSliderPos.width = zero;
			lengthPos.width = zero;
			lengthTitlePos.width = zero;
			rangeTitlePos.width = zero;
			rangePos.width = zero;
			zeroPos.width = zero;
			zero = GUI_OPT_HEIGHT;
			cancelSliderPos.height = zero;
			lengthPos.height = zero;
			lengthTitlePos.height = zero;
			rangeTitlePos.height = zero;
			rangePos.height = zero;
			zeroPos.height = zero;
			// Options are 40x20 cells laid left to right from the slider's left edge: clear, range
			// label, range field, length label, length field. Hide is right-aligned to the
			// slider's end.
			zeroPos.x = sliderPos.x;
			rangeTitlePos.x = zeroPos.x + zeroPos.width;
			rangePos.x = rangeTitlePos.x + rangeTitlePos.width;
			lengthTitlePos.x = rangePos.x + rangePos.width;
			lengthPos.x = lengthTitlePos.x + lengthTitlePos.width;
			cancelSliderPos.x = sliderPos.x + sliderPos.width - cancelSliderPos.width;
			//y
			if (position.y + GUI_HEIGHT < Screen.height) {
				//选项（Y+1）
				zero = titlePos.y + titlePos.height;
				cancelSliderPos.y = zero;
				lengthTitlePos.y = zero;
				lengthPos.y = zero;
				rangePos.y = zero;
				rangeTitlePos.y = zero;
				zeroPos.y = zero;
			} else {
				//选项（Y-1）
				zero =titlePos.y - titlePos.height;
				cancelSliderPos.y = zero;
				lengthTitlePos.y = zero;
				lengthPos.y = zero;
				rangePos.y = zero;
				rangeTitlePos.y = zero;
				zeroPos.y = zero;
			}

		} else {
			//x
			sliderPos.x = position.x;
			sliderPos.y = titlePos.y + titlePos.height;
			sliderPos.width = GUI_HEIGHT;
			// In vertical mode length spans the title, the slider and the text, so the slider gets
			// length minus two rows.
			sliderPos.height = length - GUI_HEIGHT*2;
			textPos.x = position.x;
			textPos.y = sliderPos.y + sliderPos.height;
			textPos.width = GUI_TEXT_WIDTH;
			textPos.height = GUI_HEIGHT;
			zero = GUI_OPT_WIDTH;
			cancelSliderPos.width = zero;
			lengthPos.width = zero;
			lengthTitlePos.width = zero;
			rangeTitlePos.width = zero;
			rangePos.width = zero;
			zeroPos.width = zero;
			zero = GUI_OPT_HEIGHT;
			cancelSliderPos.height = zero;
			lengthPos.height = zero;
			lengthTitlePos.height = zero;
			rangeTitlePos.height = zero;
			rangePos.height = zero;
			zeroPos.height = zero;
			// Options are stacked downward from the slider's top, with hide aligned to the
			// slider's bottom.
			zeroPos.y = sliderPos.y;
			rangeTitlePos.y = zeroPos.y + zeroPos.height;
			rangePos.y = rangeTitlePos.y + rangeTitlePos.height;
			lengthTitlePos.y = rangePos.y + rangePos.height;
			lengthPos.y = lengthTitlePos.y + lengthTitlePos.height;
			cancelSliderPos.y = sliderPos.y + sliderPos.height - cancelSliderPos.height;
			// The options column sits to the right of the title when it fits and to the left
			// otherwise.
			if (position.x + GUI_TITLE_WIDTH < Screen.width) {
				zero = titlePos.x + titlePos.width;
				cancelSliderPos.x = zero;
				lengthTitlePos.x = zero;
				lengthPos.x = zero;
				rangeTitlePos.x = zero;
				rangePos.x = zero;
				zeroPos.x = zero;
			} else {
				zero = titlePos.x - titlePos.width;
				cancelSliderPos.x = zero;
				lengthTitlePos.x = zero;
				lengthPos.x = zero;
				rangeTitlePos.x = zero;
				rangePos.x = zero;
				zeroPos.x = zero;
			}
		}
	}
	public void setType (bool newType) {
		type = newType;
		resetPos ();
	}
	public void setLength (float newLength) {
		length = newLength;
		resetPos ();
	}
	public void setPosition (Vector2 newPosition) {
		position = newPosition;
		resetPos ();
	}
	#endregion
}
