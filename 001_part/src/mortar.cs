/*
 * Runs a mortar that collects three herb names, looks them up in the profile's recipe list, and
 * then either starts the arrow mixing game or rejects the mix. When an item is ready, a click
 * picks it up or puts it down. Otherwise a click opens or closes the shop or shows a tutorial.
 * ArrowsEnd receives the mixing outcome: success builds the finished item in GoodCombination, and
 * failure refunds the herbs. b_active blocks clicks during a mix, while b_itemReady, b_picked and
 * b_shopActive together decide what a click, a disable or a focus change does.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class mortar : MonoBehaviour {

	public GameObject go_particleGood;
	public GameObject go_particleWrong;
	public GameObject go_particleItem;
	public GameObject go_itemSelect;
	private GameObject prof;
	private profile properties;
	/// <summary>
	/// Herb names added so far; the third one starts a mix, and EmptyMortar refunds and clears
	/// them.
	/// </summary>
	private ArrayList s_items = new ArrayList();
	private GameObject go_item;
	private Item o_item = new Item();
	private itemCollider sc_itemCollider;
	private bool b_itemReady;
	private GameObject go_shop;
	private GameObject go_itemParticle;
	private bool b_picked;
	private bool b_shopActive;
	private GameObject go_tutorial;
	private string s_tutorialText;
	private bool b_active = true;
	private GameObject go_mixing;
	private string s_itemName;

	public virtual void Start () {
		prof = GameObject.Find("profile");
		properties = prof.GetComponent<profile>();
		go_shop = GameObject.Find("Shop");
		go_tutorial = GameObject.Find("Tutorial");
		go_mixing = GameObject.Find("Mixing");
		sc_itemCollider = gameObject.GetComponent<itemCollider>();
		// Tutorial text is two dictionary entries joined by a semicolon, the form used for every
		// message sent to the tutorial object here.
		s_tutorialText = dictionary.GetWord("M_MortarTutorial",profile.language,2)+";";
		s_tutorialText = s_tutorialText + dictionary.GetWord("M_MortarTutorial",profile.language,3);
		
		foreach(AnimationState a in animation)
		{
			a.layer = 1;
		}
	}
	
	//Нажатие на мортиру
	public virtual void OnMouseDown () {
		// The else binds to the inner if, so it runs when the mortar is active and no item is
		// ready; during a mix a click does nothing.
		if(b_active) if (b_itemReady)
		{
			if (b_picked)
				PutDownItem();
			else
			{
				// Picking up puts the item's texture on the cursor and copies its properties into
				// the current icon; PutDownItem reverses this.
				b_picked = true;
				SetParticle(false);
				mouseCursor.SetCursor(o_item.t_texture);
				properties.o_currentIcon.SetProperties(o_item.GetProperties());
				properties.o_currentItem.Clear();
			}
		}
		else
		{
			// With nothing held, a tutorial click shows the mortar hint while the shop is closed;
			// otherwise the shop toggles unless three herbs are already in.
			if (properties.o_currentIcon.icon == string.Empty)
			{
				go_shop.SendMessage("SetIconPosition", true);
				go_shop.SendMessage("Refresh", 1);
				if(profile.b_tutorial && !b_shopActive)
				{
					mouseCursor.SetCursor("DefaultCursor_icon");
					go_tutorial.SendMessage("InitTutorial", s_tutorialText);
					go_tutorial.SendMessage("RegisterCaller", gameObject);
				}
				else
					if(s_items.Count != 3)
						ClickWithoutIcon();
			}
			else
				go_shop.SendMessage("SetIconPosition", false);
		}
	}
	
	public virtual void OnDisable () {
		// Disabling the mortar turns a finished item into 30 money, or returns any loose herbs
		// with their gold.
		if (b_itemReady)
			profile.money += 30;
		else
			EmptyMortar();
	}
	
	public virtual void Init () {
		o_item.Clear();
		SetParticle(false);
		sc_itemCollider.enabled = true;
	}
	
	public virtual void AddComponent (string as_itemName) {
		s_items.Add(as_itemName);
		if(s_items.Count == 3)
			StartCoroutine(StartHerbMix());
	}
	
	public virtual IEnumerator StartHerbMix () {
		string[] s_combination = null;
		string s_combinationName = null;
		int i_level = 0;
		
		b_active = false;
		
		string[] s_herbs = new string[3]; //Ингридиенты в мортире
		int i_count = 0;
		
		// s_herbs holds three names, because AddComponent starts the mix exactly when the count
		// reaches three.
		foreach(string a in s_items) s_herbs[i_count++] = a;
		
		b_shopActive = false;
		go_shop.SendMessage("SetShop", false);
		
		for(i_count = 0; i_count < properties.s_herbCombination.Length; i_count++) //Цикл обхода возможных комбинаций
		{
			// Each recipe is "herb,herb,herb,result"; Exists tests only membership, so herb order
			// is ignored and repeated herbs are not counted, and the first matching recipe wins.
			s_combination = properties.s_herbCombination[i_count].Split(","[0]);
			if (System.Array.Exists(s_herbs, s => s == s_combination[0]) //Exists проверяет существование в массиве элемента с заданным условием 
				&& System.Array.Exists(s_herbs, s => s == s_combination[1])
				&& System.Array.Exists(s_herbs, s => s == s_combination[2]))
			{
				s_combinationName = properties.s_herbCombination[i_count];
				s_itemName = s_combination[3];
				// The result's level is parsed from the profile and later passed to StartArrows.
				i_level = int.Parse(properties.GetItemProperty(s_itemName, "level"));				
				break;
			}
		}
		
		if(s_combinationName == null) //Если в результате работы цикла строка s_combinationName так и осталась равной null
		{
			// With no match the herbs are cleared without refund, the mixing animation loops for
			// two cycles, and WrongCombination reports the failure.
			s_items.Clear();
			foreach(AnimationState j in animation)
			{j.layer = 1;}
			animation["Mixing"].wrapMode = WrapMode.Loop;
			animation.Play("Mixing");
			
			yield return new WaitForSeconds(animation["Mixing"].length * 2);
			animation.CrossFade("Idle",1);
			StartCoroutine(WrongCombination());
		}
		else
		{
			// With a match the mixing animation loops until ArrowsEnd brings the outcome, and
			// b_active stays false until then.
			go_mixing.SendMessage("StartArrows", i_level);
			animation["Mixing"].wrapMode = WrapMode.Loop;
			animation.Play("Mixing");
		}
	}
	
	public virtual IEnumerator ArrowsEnd (bool ab_result) {
		if(ab_result)
		{
			s_items.Clear();
			StartCoroutine(GoodCombination());
		}
		else
		{
			// A failed arrow game refunds the herbs' gold and returns them to the inventory,
			// unlike a wrong recipe.
			EmptyMortar();
			animation.CrossFade("Idle",1);
			go_particleWrong.particleEmitter.emit = true;
			
			yield return new WaitForSeconds(2);
			
			go_particleWrong.particleEmitter.emit = false;
			go_tutorial.SendMessage("InitAttention", dictionary.GetWord("M_Attention",profile.language,2)+";" + dictionary.GetWord("M_MixArrowBad",profile.language,3));
			go_tutorial.SendMessage("ResetCaller");
			b_itemReady = false;
			// The selector is switched on only for the SetTooltip message, since SendMessage does
			// not reach inactive objects, and is then hidden again.
			go_itemSelect.SetActive(true);
			go_itemSelect.SendMessage("SetTooltip", string.Empty);
			go_itemSelect.SetActive(false);
			
			b_shopActive = false;
			b_picked = false;
			b_active = true;
		}
	}
	
	//Загрузка готового предмета, когда комбинация верна
	public virtual IEnumerator GoodCombination () {
		string[] s_itemProperties = null;
		string[] s_info = null;
		
		animation.CrossFade("Idle",1);
		go_particleGood.audio.Play();
		go_particleGood.particleEmitter.emit = true;
		
		yield return new WaitForSeconds(2);
		
		go_particleGood.particleEmitter.emit = false;
		sc_itemCollider.enabled = false;
		
		s_itemProperties = properties.GetItemProperties(s_itemName);
		gameObject.SendMessage("SetItem", s_itemName, SendMessageOptions.DontRequireReceiver);
		
		SetParticle(true);
		o_item.SetProperties(s_itemProperties);
		o_item.gold = -1;
		o_item.t_texture = (Texture)Resources.Load("Icons/" + o_item.icon + "_c");
		// Index 7 of the item properties holds a semicolon list, and its first entry becomes the
		// collider name.
		s_info = s_itemProperties[7].Split(";"[0]);
		o_item.s_collider = s_info[0];
		
		go_tutorial.SendMessage("InitAttention", dictionary.GetWord("M_Attention",profile.language,2)+";" + dictionary.GetWord("M_Mixsuccess",profile.language,3));
		go_tutorial.SendMessage("RegisterCaller", gameObject);
		
		go_itemSelect.SetActive(true);
		go_itemSelect.SendMessage("SetTooltip", dictionary.GetWord("T_Potion",profile.language,2));
		go_itemSelect.SetActive(false);
		
		b_itemReady = true;
		b_shopActive = false;
		b_picked = false;
		b_active = true;
		// The recipe result now lives only in o_item until it is sold or picked up.
		s_itemName = string.Empty;
	}
	
	//Загрузка сообщения о неверной комбинации
	public virtual IEnumerator WrongCombination () {
		go_particleWrong.particleEmitter.emit = true;
		
		yield return new WaitForSeconds(2);
		
		go_particleWrong.particleEmitter.emit = false;
		go_tutorial.SendMessage("InitAttention", dictionary.GetWord("M_Attention",profile.language,2)+";" + dictionary.GetWord("M_Mixbad",profile.language,3));
		go_tutorial.SendMessage("ResetCaller");
		b_itemReady = false;
		go_itemSelect.SetActive(true);
		go_itemSelect.SendMessage("SetTooltip", string.Empty);
		go_itemSelect.SetActive(false);
		
		b_shopActive = false;
		b_picked = false;
		b_active = true;
	}
	
	public virtual void SetParticle (bool ab_value) {
		if (ab_value)
			go_particleItem.particleEmitter.emit = true;
		else
			go_particleItem.particleEmitter.emit = false;
	}
	
	//Очистка пустой мортиры
	public virtual void EmptyMortar () {
		int i_Gold;
		foreach(string a in s_items)
		{
			// Each herb's gold price goes back to money and the herb back to the inventory before
			// the list is cleared.
			i_Gold = int.Parse(properties.GetItemProperty(a, "gold"));
			profile.money += i_Gold;
			properties.AddInventoryHerb(a);
		}
		
		s_items.Clear();
	}
	
	public virtual void ClickWithoutIcon () {
		if(!b_shopActive)
		{
			// Opening the shop refreshes it; closing it again also refunds any herbs already in
			// the mortar.
			b_shopActive = true;
			go_shop.SendMessage("SetShop", true);
			go_shop.SendMessage("Refresh", 1);			
		}
		else
		{
			b_shopActive = false;
			go_shop.SendMessage("SetShop", false);
			EmptyMortar();
		}
	}
	
	//Функция, вызываемая, когда покупка произошла
	public virtual void BuyItem (bool ab_success) {
		if(ab_success)
		{
			b_itemReady = false;
			b_picked = false;
			// A successful sale clears the held item; DontRequireReceiver keeps SetItem from
			// failing when no component handles it.
			gameObject.SendMessage("SetItem", string.Empty, SendMessageOptions.DontRequireReceiver);
			o_item.Clear();
			
			b_shopActive = false;
			
			go_itemSelect.SetActive(true);
			go_itemSelect.SendMessage("SetTooltip", string.Empty);
			go_itemSelect.SetActive(false);
		}
	}
	
	public virtual void ItemFocusChanged () { 
		// A focus change always refunds loose herbs, while a ready item stays in the mortar with
		// its particle shown.
		EmptyMortar();
		
		if(b_itemReady)
		{
			b_picked = false;
			SetParticle(true);
		}
		else
		{
			b_shopActive = false;
			go_shop.SendMessage("SetShop", false);
		}
	}
	
	public virtual void ShopOff () {
		ItemFocusChanged();
		b_shopActive = false;
	}
	
	public virtual void TutorialClose () {
		// Closing the tutorial continues as a click without an icon, which opens the shop if it
		// was closed.
		ClickWithoutIcon();
	}
	
	//Вызывается при закрытии подсказки
	public virtual void AnswerOK () {
		string s_text = null;
		if(profile.b_tutorial)
		{
			// Only in tutorial mode does closing the attention message lead to the potion hint.
			s_text = dictionary.GetWord("M_PotionTutorial",profile.language,2)+";";
			s_text += dictionary.GetWord("M_PotionTutorial",profile.language,3);
			
			go_tutorial.SendMessage("InitTutorial", s_text);
			go_tutorial.SendMessage("ResetCaller");
		}
	}
	
	public virtual void PutDownItem () {
		if (b_itemReady)
		{
			b_picked = false;
			SetParticle(true);
			mouseCursor.SetCursor("DefaultCursor_icon");
			// Acts only when an item is ready: it restores the default cursor and empties the held
			// icon.
			properties.o_currentIcon.Clear();
		}
	}

	public virtual void Main () {
	}
}
