using UnityEngine;

public class TypeWriter : MonoBehaviour
{
	public bool done {
		get {
			// Finished once the label holds all of the text; an empty fullText counts as done only
			// if the label is empty too.
			return label.text == fullText;
		}
	}
	public UILabel label;
	int _charIndex;

	public string fullText = string.Empty;
	public float typingInterval1 = 0.1f;
	public float typingInterval2 = 1.0f;
	CountDownTimer _timer = new CountDownTimer ();

	float typingInterval {
		get {
			// Reads the last character typed, so it is only valid after at least one has been
			// shown.
			char c = fullText [_charIndex - 1];
			// Japanese punctuation holds for the longer interval, giving a pause at the end of
			// clauses.
			if (c == '、' || c == '。' || c == '？' || c == '！') {
				return typingInterval2;
			}
			return typingInterval1;
		}
	}

	int typingCharCount {
		get {
			int index = _charIndex;
			// Newlines right after the current character are shown in the same step, so line
			// breaks take no extra time; newlines that end the text are all that is left.
			while (index < fullText.Length && fullText [index] == '\n') {
				index++;
			}
			return Mathf.Min (1 + (index - _charIndex), fullText.Length - _charIndex);
		}
	}

	void Update ()
	{
		if (_charIndex < fullText.Length) {
			if (_timer.isZero) {
				int charCount = typingCharCount;
				label.text = fullText.Substring (0, _charIndex + charCount);
				_charIndex += charCount;
				_timer.Restart (typingInterval);
			}
		}
	}
}
