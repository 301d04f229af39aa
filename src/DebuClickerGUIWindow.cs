/*
 * Builds a debug window of immediate-mode controls for the clicker: a live calorie header and five
 * tabs for eating and granting calories, buying people, buying upgrades, statistics and the last
 * logout time. Everything is assembled once in Awake from the Window component on the same object.
 * Labels and buttons take lambdas, so calories and costs are re-read from the services container
 * each time the window draws. PeopleControl and UpgradeControl each render one purchasable entry
 * and decide on every draw whether its button is enabled.
 */
using UnityEngine;
using UnityUtility;
using GUIControls;

public class DebuClickerGUIWindow : MonoBehaviour
{
    private Window _window;

    // Unity インスペクタ
    public Services services;

    private void Awake()
    {
        _window = GetComponent<GUIControls.Window>();
        // The header lambda runs on every draw, showing the formatted displayKcal and the
        // per-second income.
        _window.controls.Add(new GUIControls.Label(() =>
        {
            var income = services.GetService<Income>();
            return string.Format("{0} kcal (+{1} kps)", BigIntegerFormatter.FormatToString(income.displayKcal), income.income);
        }));
        // タブ
        _window.controls.Add(new GUIControls.TabControl(
            new[]{
                new TabPage("ホーム", CreateHomePanel()),
                new TabPage("人々", CreatePeoplesPanel()),
                new TabPage("強化", CreateUpgradesPanel()),
                new TabPage("統計", CreateStatsPanel()),
                new TabPage("隠し", CreateHiddenPanel()),
            }
        ));
    }

    // ホーム パネル
    private Panel CreateHomePanel()
    {
        var panel = new Panel();
        // The first lambda builds the label from the current production on each draw; the second
        // runs on click and calls Eat.
        panel.controls.Add(new Button(() =>
        {
            // ボタン
            var eater = services.GetService<Eater>();
            return string.Format("食べる (+{0} kcal)", eater.GetProduction());
        },
        () =>
        {
            // ボタン
            var eater = services.GetService<Eater>();
            eater.Eat();
        }));
        panel.controls.Add(new Space());

        panel.controls.Add(new Space());
        // One handler is shared by all four list boxes: the null-valued option clears calories,
        // and any other option's BigInteger is passed to Gain.
        System.Action<ListBoxOption> action = (option) =>
        {
            if (option.value == null)
            {
                services.GetService<KcalData>().Clear();
            }
            else
            {
                services.GetService<KcalData>().Gain((ScottGarland.BigInteger)option.value);
            }
        };
        panel.controls.Add(new GUIControls.Label("Kcal"));
        // Amounts run 1, 100 and 1000, then powers of ten up to 10^15 across the next three boxes,
        // labelled in Japanese units of ten thousand, hundred million and trillion.
        panel.controls.Add(new ListBox(new[] {
            new ListBoxOption("リセット", null),
            new ListBoxOption("+1", new ScottGarland.BigInteger(1L)),
            new ListBoxOption("+100", new ScottGarland.BigInteger(100L)),
            new ListBoxOption("+1000", new ScottGarland.BigInteger(1000L))
        }, action));
        panel.controls.Add(new ListBox(new[] 
        {
            new ListBoxOption("+1万", new ScottGarland.BigInteger(10000L)),
            new ListBoxOption("+10万", new ScottGarland.BigInteger(100000L)),
            new ListBoxOption("+100万", new ScottGarland.BigInteger(1000000L)),
            new ListBoxOption("+1000万", new ScottGarland.BigInteger(10000000L)),
        }, action));
        panel.controls.Add(new ListBox(new[]
        {
            new ListBoxOption("+1億", new ScottGarland.BigInteger("100000000")),
            new ListBoxOption("+10億", new ScottGarland.BigInteger("1000000000")),
            new ListBoxOption("+100億", new ScottGarland.BigInteger("10000000000")),
            new ListBoxOption("+1000億", new ScottGarland.BigInteger("100000000000")),
        }, action));
        panel.controls.Add(new ListBox(new[]
        {
            new ListBoxOption("+1兆", new ScottGarland.BigInteger("1000000000000")),
            new ListBoxOption("+10兆", new ScottGarland.BigInteger("10000000000000")),
            new ListBoxOption("+100兆", new ScottGarland.BigInteger("100000000000000")),
            new ListBoxOption("+1000兆", new ScottGarland.BigInteger("1000000000000000")),
        }, action));

        panel.controls.Add(new Space());
        // Reads and writes the static Lunchbox.showVideoAlways flag directly.
        panel.controls.Add(new Toggle("動画広告を常に表示する", () => Lunchbox.showVideoAlways, 
            (value) => { Lunchbox.showVideoAlways = value;}));

        return panel;
    }

    // 人々 パネル
    private Panel CreatePeoplesPanel()
    {
        var panel = new Panel();

        // The people list is enumerated once, when this panel is built in Awake.
        var peoples = services.GetService<Peoples>();
        foreach (var people in peoples.all)
        {
            panel.controls.Add(new PeopleControl(people, services));
        }

        return panel;
    }

    // 強化 パネル
    private Panel CreateUpgradesPanel()
    {
        var panel = new Panel();

        // Likewise, one UpgradeControl is added for each upgrade present at Awake.
        var upgrades = services.GetService<Upgrades>();
        foreach (var upgrade in upgrades.all)
        {
            panel.controls.Add(new UpgradeControl(upgrade, services));
        }

        return panel;
    }

    // 統計 パネル
    private Panel CreateStatsPanel()
    {
        // Each LabelField's lambda looks up its service on every draw, so the totals stay current.
        return new Panel()
        {
            controls =
            {
                new LabelField("総生産カロリー", () =>
                        BigIntegerFormatter.FormatToString(services.GetService<KcalData>().totalKcal) + " kcal"),
                new LabelField("最高到達カロリー", () =>
                        BigIntegerFormatter.FormatToString(services.GetService<KcalData>().highestKcal) + " kcal"),
                new LabelField("食事回数", () => services.GetService<StatsData>().eatingCount.ToString()),
                new LabelField("食事の総生産カロリー", () => BigIntegerFormatter.FormatToString(services.GetService<StatsData>().totalEatingProduction) + " kcal"),
            }
        };
    }

    // 隠し パネル
    private Panel CreateHiddenPanel()
    {
        return new Panel()
        {
            controls =
            {
                new Space(),
                new LabelField("ログアウト日時", () => {
                    // A null logout value shows as --; otherwise the date is converted with
                    // ToLocalTime before display.
                    var date = services.GetService<StatsData>().logout;
                    if(date != null)
                    {
                        return date.Value.ToLocalTime().ToString();
                    }
                    else
                    {
                        return "--";
                    }
                }),
            }
        };
    }
}

/// <summary>
/// Debug row for one kind of person: count, combined kps, base cost and base kps, then one button
/// whose state follows the lock requirement and the current calories.
/// </summary>
public class PeopleControl : Control
{
    private People _people;
    private Services _services;

    public PeopleControl(People people, Services services)
    {
        _people = people;
        _services = services;
    }

    public override void Draw()
    {
        // プロパティラベル
        GUILayout.Label("意識の高い" + _people.displayName + " x" + _people.count + string.Format(" (+{0} kps)", BigIntegerFormatter.FormatToString(_people.allKPSOfPersons)));
        GUILayout.Label("ベースコスト: " + BigIntegerFormatter.FormatToString(_people.baseCost));
        GUILayout.Label("ベースKPS: " + BigIntegerFormatter.FormatToString(_people.baseKPS));
        // ボタン
        var requirement = _people.GetLockedRequirement();
        // While a lock requirement exists, a greyed-out button shows its description; GUI.enabled
        // is set back to true so later controls stay clickable.
        if (requirement != null)
        {
            GUI.enabled = false;
            GUILayout.Button(requirement.GetDescription(_services));
            GUI.enabled = true;
        }
        else
        {
            // The cost is fetched on each draw, so the next draw reflects whatever Buy changes;
            // the button is live only when kcal is at least that cost.
            var currentCost = _people.GetCurrentCost();
            if (_services.GetService<KcalData>().kcal >= currentCost)
            {
                if (GUILayout.Button("増やす (-" + BigIntegerFormatter.FormatToString(currentCost) + " kcal)"))
                {
                    _people.Buy();
                }
            }
            else
            {
                GUI.enabled = false;
                // With too few calories, a disabled button names the amount required.
                GUILayout.Button("購入には" + BigIntegerFormatter.FormatToString(currentCost) + " kcal必要です");
                GUI.enabled = true;
            }
        }
    }
}
