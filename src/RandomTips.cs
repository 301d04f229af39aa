/*
 * Puts one randomly chosen tip from a fixed list into a label when the object wakes.
 */
using UnityEngine;

public class RandomTips : MonoBehaviour {
	
	string[] _tips = {
		"意識の高いデブをパワーアップすると、タップ時のカロリー生産量が上がるぞ！",
		"意識の高いデブをパワーアップすると、自動で生産されるカロリーの量も上がるぞ！",
		"連続で30回以上タップすると、意識の高い発言が聞けるぞ！",
		"連続タップ回数が多いと、レアな意識の高い発言が聞けるかも……？",
		"お店でパワーアップアイテムを買うと、生産量が飛躍的に上がるぞ！",
		"弁当箱は何が起きるか分からないが、ときどきすごいことが起きるらしいぞ！",
	};

	public UILabel label;

	/// <summary>
	/// Fills label from this object's own UILabel when the component is reset in the editor.
	/// </summary>
	void Reset ()
	{
		label = GetComponent<UILabel> ();
	}
	
	void Awake ()
	{
		label.text = _tips[UnityEngine.Random.Range(0, _tips.Length)];
	}
}
