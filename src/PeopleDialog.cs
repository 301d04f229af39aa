/*
 * Purchase dialog for a room's people. Every frame it redraws thumbnail, texts, count and cost
 * from room.people, showing a grey silhouette and "???" while none are owned or they are locked.
 * The buy button buys one and places it in the room.
 */
using UnityEngine;

public class PeopleDialog : MonoBehaviour
{
	public AudioClip buySound;
	public AudioClip errorSound;
	public UISprite thumbnail;
	public UILabel title;
	public UILabel description;
	public UILabel count;
	public UILabel cost;
	public StateManager buyButton;

	private RoomUI _room;

	public RoomUI room
	{
		get { return _room; }
		set { _room = value; }
	}

	public void OnBuyClick()
	{
		if (room == null) {
			SE.Play(errorSound);
			return;
		}

		if (room.people.Buy()) {
			// Buy reports success; the newly bought one is placed at index count minus 1.
			room.PutDebu(room.people.count - 1);
			SE.Play(buySound);
		} else {
			SE.Play(errorSound);
		}

		// During the BuyCustomers tutorial step, any buy press closes the dialog, whether or not
		// the purchase succeeded.
		if (Services.main.GetService<TutorialData>().state == "BuyCustomers") {
			DialogUtils.CloseDialog();
		}
	}

	public void OnCloseClick()
	{
		DialogUtils.CloseDialog();
	}

	private void Update()
	{
		if (room == null)
			return;
		var atlas = GameObject.FindWithTag("PeopleSilhouetteAtlas").GetComponent<ReskinnedAtlas>();
		
		// Silhouette when the count is 0 or below, or when the people are still locked.
		bool silhouette = room.people.count <= 0 || !room.people.IsUnlocked();
		thumbnail.atlas = silhouette ? atlas.atlas : atlas.sourceAtlas;
		thumbnail.color = silhouette ? new Color(0.4f, 0.4f, 0.4f) : Color.white;
		thumbnail.spriteName = room.people.id + "_eat_1";
		
		if (silhouette) {
			title.text = "???";
			description.text = "???";
		} else {
			title.text = room.people.displayName;
			description.text = room.people.description;
		}
		
		if (room.people.IsUnlocked())
			buyButton.ChangeState("Unlocked");
		else
			buyButton.ChangeState("Locked");
		
		count.text = room.people.count.ToString();
		cost.text = JapaneseNumberFormatter.FormatToJapaneseString(room.people.GetCurrentCost(), 2);
		
		// Yellow when current kcal covers the cost, red otherwise.
		cost.color = Services.main.GetService<KcalData>().kcal >= room.people.GetCurrentCost() ? new Color(246f / 255f, 224f / 255f, 5f / 255f) : new Color(1f, 66f / 255f, 66f / 255f);
	}
}
