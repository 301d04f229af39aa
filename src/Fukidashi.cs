/*
 * Speech bubble that types its text out a character at a time, then reveals a close button and,
 * optionally, share buttons. Show resets the bubble and starts typing, and Update reveals more
 * text each time the countdown timer reaches zero. FinishTyping, reached at the end of the text or
 * on a bubble click, shows the full text and runs the reveal once. The share buttons post the
 * bubble text with a hashtag and link to Twitter, Facebook or Line, and a reported success calls
 * IncomeBooster.Activate. Closing only deactivates the object, which is the signal the tutorial
 * states wait for.
 */
using System.Collections;
using System.Text;
using UnityEngine;
using UnityUtility;

public class Fukidashi : MonoBehaviour
{
    private CountDownTimer _timer = new CountDownTimer();
    private string _fullText;
    /// <summary>
    /// A value of -1 marks that no text is loaded; Show sets it to 0.
    /// </summary>
    private int _charIndex = -1;
    private bool _showSnsUI;
    private bool _showCloseButton;
    /// <summary>
    /// Guards FinishTyping's one-time reveal; Show clears it.
    /// </summary>
    private bool _typingFinished;

    // Unity
    public PopupTween popup;
    public UILabel label;
    public UISprite closeButton;
    public UIWidget snsUI;
    public Texture2D banner;

    // SNS
    private const int labelBottomAnchorDefault = 50;
    /// <summary>
    /// This is the label's bottom inset with the share row shown; FinishTyping eases the inset from
    /// the default of 50 up to this value.
    /// </summary>
    private const int labelBottomAnchorWithSnsUI = 100;
    private ISocialServiceWithImageSupport _twitter;
    private ISocialServiceWithImageSupport _facebook;
    private ISocialService _line;
    private float typingInterval
    {
        get
        {
            // Reads the last revealed character, so the pause follows it: 0.8 s after a Japanese
            // full stop, comma, exclamation or question mark, and 0.05 s otherwise.
            char c = _fullText[_charIndex - 1];
            if (c == '。' || c == '、' || c == '！' || c == '？')
            {
                return 0.8f;
            }
            else
            {
                return 0.05f;
            }
        }
    }
    /// <summary>
    /// Number of characters to reveal in the next step: one, plus any run of newlines from
    /// _charIndex onward, so line breaks never cost a tick of their own. For "\n\nA" at index 0
    /// this returns 3; a run that ends the text is all that is left.
    /// </summary>
    private int typingCharCount
    {
        get
        {
            int e = _charIndex;
            for(; e < _fullText.Length; e++)
            {
                if (_fullText[e] != '\n')
                {
                    break;
                }
            }
            return Mathf.Min(1 + (e - _charIndex), _fullText.Length - _charIndex);
        }
    }

    public void Show(string text, bool showSnsUI, bool showCloseButton = true)
    {
        // Resets the anchor and hides the close and share UI so a reused bubble starts like a new
        // one.
        label.bottomAnchor.absolute = labelBottomAnchorDefault;
        closeButton.alpha = 0;
        snsUI.alpha = 0;
        gameObject.SetActive(true);
        label.text = string.Empty;
        popup.Play();
        _typingFinished = false;
        _fullText = text;
        _showSnsUI = showSnsUI;
        _showCloseButton = showCloseButton;
        _charIndex = 0;
        // A zero countdown makes the first character appear on the next Update.
        _timer.Restart(0);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        _fullText = null;
        _charIndex = -1;
        _timer.Reset();
    }

    void Awake()
    {
        // Twitter、Facebook、Line
        _twitter = SocialServices.SharedInstance.Twitter;
        _facebook = SocialServices.SharedInstance.Facebook;
        _line = SocialServices.SharedInstance.Line;
    }

    void Update()
    {
        // 吹き出しの文章を1文字ずつ表示
        if(_typingFinished == false)
        {
            if(_charIndex < _fullText.Length)
            {
                if (_timer.isZero)
                {
                    int charCount = typingCharCount;
                    // For example, "A\n\nB" first reveals "A", then reveals "A\n\nB" in one step
                    // after A's pause.
                    label.text = _fullText.Substring(0, _charIndex + charCount);
                    _charIndex += charCount;
                    _timer.Restart(typingInterval);
                }
            }
            else
            {
                FinishTyping();
            }
        }
    }

    public void OnFukidashiClick()
    {
        // Tapping the bubble skips straight to the full text.
        FinishTyping();
    }

    public void OnCloseClick()
    {
        // Only deactivates the object; the text and typing state stay until the next Show.
        gameObject.SetActive(false);
    }

    public void OnTwitterClick()
    {
        // Twitterに書き込み
        if(_twitter != null && _twitter.IsImplemented())
        {
            // Twitter is the only service given a length limit.
            var msg = GetSNSMessage(140);
            _twitter.PostTextWithImage(msg, banner, (succeeded) =>
            {
                if(succeeded)
                {
                    // 書き込みに成功したら収入ブーストを予約
                    var booster = Services.main.GetService<IncomeBooster>();
                    booster.Activate(5, 60);
                }
            });
        }
    }

    public void OnFacebookClick()
    {
        // Facebookに書き込み
        if(_facebook != null && _facebook.IsImplemented())
        {
            var msg = GetSNSMessage();
            _facebook.PostTextWithImage(msg, banner, (succeeded) =>
            {
                if (succeeded)
                {
                    // 書き込みに成功したら収入ブーストを予約
                    var booster = Services.main.GetService<IncomeBooster>();
                    booster.Activate(5, 60);
                }
            });
        }
    }

    public void OnLineClick()
    {
        // Lineに書き込み
        if(_line != null && _line.IsImplemented())
        {
            var msg = GetSNSMessage();
            _line.PostText(msg, (succeeded) => {
                if(succeeded)
                {
                    // 書き込みに成功したら収入ブーストを予約
                    var booster = Services.main.GetService<IncomeBooster>();
                    booster.Activate(5, 60);
                }
            });
        }
    }

    private void FinishTyping()
    {
        // This line sits outside the guard so repeat clicks still show the full text; the reveal
        // below happens only once.
        label.text = _fullText;
        if(_typingFinished == false)
        {
            var debuClickerRemoteController = Services.main.GetService<DebuClickerRemoteController>();
            // The share UI needs both the remote showOptions flag and the showSnsUI argument
            // passed to Show.
            if (debuClickerRemoteController.showOptions && _showSnsUI)
            {
                // 下部のテキスト欄を広げ、SNSボタンと閉じるボタンを表示
                iTween.ValueTo(gameObject, new Hashtable{
                    { "from", (float)labelBottomAnchorDefault},
                    { "to", (float)labelBottomAnchorWithSnsUI},
                    { "time", 0.5f},
                    { "easetype", iTween.EaseType.easeInOutQuad},
                    { "onupdate", "UpdateFukidashiBottomAnchor"}
                });
                // Both fades start after 0.5 s, when the inset easing from 50 to 100 over 0.5 s
                // has finished.
                var snsUIAlpha = TweenAlpha.Begin(snsUI.gameObject, 0.2f, 1);
                snsUIAlpha.delay = 0.5f;
                var closeButtonAlpha = TweenAlpha.Begin(closeButton.gameObject, 0.2f, 1);
                closeButtonAlpha.delay = 0.5f;
            }
            if(_showCloseButton)
            {
                // Fades the close button in with no delay whenever showCloseButton was set.
                TweenAlpha.Begin(closeButton.gameObject, 0.2f, 1);
            }
            _typingFinished = true;
        }
    }

    string GetSNSMessage(int? maxLength = null)
    {
        string debuClickerUrl = "http://app.example/lg/dpj";
        string hashtag = "意識の高いデブ";
        var appendix = " #" + hashtag + " " + debuClickerUrl;
        var sb = new StringBuilder();

        // 吹き出しに表示されているテキスト
        if (maxLength != null && _fullText.Length + appendix.Length > maxLength.Value)
        {
            // Keeps maxLength − appendix − 1 characters; adding the ellipsis and the appendix
            // makes the message exactly maxLength long.
            sb.Append(_fullText.Substring(0, maxLength.Value - appendix.Length - 1));
            sb.Append("…");
        }
        else
        {
            sb.Append(_fullText);
        }

        // ハッシュタグ、ゲームのURL
        sb.Append(appendix);

        return sb.ToString();
    }
    /// <summary>
    /// iTween calls this by name through the onupdate entry above, so renaming it breaks the inset
    /// animation; the eased float is rounded to the anchor's integer.
    /// </summary>
    private void UpdateFukidashiBottomAnchor(float value)
    {
        label.bottomAnchor.absolute = Mathf.RoundToInt(value);
    }
}
