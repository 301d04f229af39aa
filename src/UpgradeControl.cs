/*
 * Draws one upgrade in the debug window on every GUI pass: its name with each ability description
 * on its own line, then a button chosen from ownership, the buy requirement and the current
 * calories.
 */
using UnityEngine;
using GUIControls;

public class UpgradeControl : Control
{
    private Upgrade _upgrade;
    private Services _services;

    public UpgradeControl(Upgrade upgrade, Services services)
    {
        _upgrade = upgrade;
        _services = services;
    }

    public override void Draw()
    {
        // 説明
        GUILayout.Label(_upgrade.displayName + " (" + string.Join("\n", _upgrade.GetAbilityDescriptions()) + ")");

        // Filled by IsBuyable and read only when it returns false.
        Requirement requirement = null;
        if (_upgrade.data.owned)
        {
            // Owned upgrades show only a disabled button, with no free-buy option.
            GUI.enabled = false;
            GUILayout.Button("購入済み");
            GUI.enabled = true;
        }
        else if (_upgrade.IsBuyable(out requirement) == false)
        {
            GUI.enabled = false;
            GUILayout.Button(requirement.GetDescription(_services));
            GUI.enabled = true;
            // 無料で購入
            if (GUILayout.Button("無料で購入 (デバッグ用)"))
            {
                // The debug free purchase is offered in both unowned branches, even when
                // requirements are unmet.
                _upgrade.BuyForFree();
            }
        }
        else
        {
            // Buy is live only when kcal is at least the cost, which is re-checked on each draw.
            if (_services.GetService<KcalData>().kcal >= _upgrade.cost)
            {
                if (GUILayout.Button("買う (-" + BigIntegerFormatter.FormatToString(_upgrade.cost) + " kcal)"))
                {
                    _upgrade.Buy();
                }
            }
            else
            {
                GUI.enabled = false;
                GUILayout.Button("購入には" + BigIntegerFormatter.FormatToString(_upgrade.cost) + " kcal必要です");
                GUI.enabled = true;
            }
            // 無料で購入
            if (GUILayout.Button("無料で購入 (デバッグ用)"))
            {
                _upgrade.BuyForFree();
            }
        }
    }
}
