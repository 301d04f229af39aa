/*
 * Opening story screen of the tutorial. Entering shows the story object over Home and records
 * Story. Update types the fixed text one character at a time, and a click after the whole text has
 * appeared moves on to TapHero.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityUtility;

public class TutorialStoryState : MonoBehaviour, IState
{
    private const string _fullText
        = "「肥えは豊かさの象徴」\n\n"
        + "そのことに気がついた青年は、\n\n"
        + "使命感を持って立ち上がった。\n\n\n\n\n"
        + "俺が意識の高いデブを増やして、\n\n"
        + "日本を豊かにしてやるぜ！";

    private Scheduler _sched;
    private int _charIndex;
    private CountDownTimer _timer = new CountDownTimer();
    private float typingInterval
    {
        get
        {
            // The pause follows the last revealed character: 1 s after Japanese punctuation and
            // 0.1 s otherwise.
            char c = _fullText[_charIndex - 1];
            if (c == '。' || c == '、' || c == '！' || c == '？')
            {
                return 1;
            }
            else
            {
                return 0.1f;
            }
        }
    }
    /// <summary>
    /// Counts one character plus any newlines from _charIndex onward, e.g. 3 for a double break and
    /// the character after it; the text ends on a non-newline character, so the count never runs
    /// past the end.
    /// </summary>
    private int typingCharCount
    {
        get
        {
            int e = _charIndex;
            for (; e < _fullText.Length; e++)
            {
                if (_fullText[e] != '\n')
                {
                    break;
                }
            }
            return 1 + (e - _charIndex);
        }
    }

    // Unity
    public StateManager tutorial;
    public GameObject story;
    public UILabel storyLabel;
    public StateManager views;

    public void OnEnter(Dictionary<string, object> parameters)
    {
        Services.main.GetService<TutorialData>().state = "Story";
        story.SetActive(true);
        views.ChangeState("Home");
    }

    public void OnExit()
    {
        // Unity's overloaded check also skips a destroyed object, as happens during teardown.
        if (story)
        {
            story.SetActive(false);
        }
    }

    void Awake()
    {
        _sched = gameObject.AddComponent<Scheduler>();
    }

    void Update()
    {
        // _charIndex is not reset on entry, so once the text is fully typed it stays complete for
        // this component's lifetime.
        if (_charIndex < _fullText.Length)
        {
            // 本文を1文字ずつ表示
            if (_timer.isZero)
            {
                int charCount = typingCharCount;
                storyLabel.text = _fullText.Substring(0, _charIndex + charCount);
                _charIndex += charCount;
                _timer.Restart(typingInterval);
            }
        }
        else
        {
            // [画面をクリック]
            if (Input.GetMouseButtonDown(0))
            {
                // 主人公タップのチュートリアルへ移行
                tutorial.ChangeState("TapHero");
            }
        }
    }
}
