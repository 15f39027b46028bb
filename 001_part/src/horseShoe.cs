/*
 * Lets the player pick up a finished horseshoe and carry it as the mouse cursor. ShoeReady must
 * run first: it arms the shoe, finds the shared profile object, loads the item's properties and
 * icon, and turns on the selection circle. Clicks then toggle between carrying (shoe and particles
 * hidden, cursor showing the icon) and putting it down. BuyItem disarms the shoe, hides this
 * object and lowers the anvil's collider.
 */
using UnityEngine;

[System.Serializable]
public class horseShoe : MonoBehaviour
{
	private GameObject prof;
	private profile properties;
	private bool b_ready = false;
	private bool b_pickUp = false;
	private itemSelectCircle sc_itemSelectCircle;
	private Item o_item;
	
	private GameObject go_tutorial;
	
	public GameObject go_particle;
	public GameObject go_anvil;
	
	public horseShoe() 
	{
		o_item = new Item();
	}
	
	public virtual void OnMouseDown()
	{
		// Every action is gated on b_ready, because properties and the item are only set up by
		// ShoeReady.
		if (b_ready)
		{
			b_pickUp = !b_pickUp;
			if (b_pickUp)
			{
				SetParticle(false);
				ShowShoes(false);
				mouseCursor.SetCursor(o_item.t_texture);
				properties.o_currentIcon.SetProperties(o_item.GetProperties());
				properties.o_currentItem.Clear();
			}
			else
			{
				PutDownItem();
			}
		}
	}	
	
	public virtual void OnDisable()
	{
		// BuyItem clears b_ready before deactivating, so the 30 is added only when a still-armed
		// shoe is deactivated.
		if (b_ready)
			profile.money += 30;
	}
	
	public virtual void ItemFocusChanged()
	{
		if (b_ready)
		{
			b_pickUp = false;
			SetParticle(true);
			ShowShoes(true);
		}
	}
	
	public virtual void ShoeReady(string as_shoe)
	{
		string[] horseShoeProperties = null;
		
		b_ready = true;
		sc_itemSelectCircle = (itemSelectCircle)gameObject.GetComponent(typeof(itemSelectCircle));
		sc_itemSelectCircle.enabled = true;
		prof = GameObject.Find("profile");
		properties = (profile)prof.GetComponent(typeof(profile));
		go_tutorial = GameObject.Find("Tutorial");
		SetParticle(true);			
		horseShoeProperties = properties.GetItemProperties(as_shoe);
		o_item.SetProperties(horseShoeProperties);
		// Loads the icon named by the item's icon property with a _c suffix; it becomes the cursor
		// while the shoe is carried.
		o_item.t_texture = (Texture)Resources.Load("Icons/" + o_item.icon + "_c");
		o_item.gold = -1;
		gameObject.SendMessage("SetItem", as_shoe, SendMessageOptions.DontRequireReceiver);
	}	
	
	public virtual void BuyItem()
	{
		b_ready = false;
		b_pickUp = false;
		foreach (Transform subShoe in gameObject.transform)
		{
			subShoe.renderer.enabled = true;	
		}
		sc_itemSelectCircle.enabled = false;
		// An empty name tells any SetItem receiver that no shoe is held.
		gameObject.SendMessage("SetItem", string.Empty, SendMessageOptions.DontRequireReceiver);
		o_item.Clear();
		gameObject.SetActive(false);
		BoxCollider component = (BoxCollider)go_anvil.GetComponent(typeof(BoxCollider));
		Vector3 center = component.center;
		center.y = 0f;
		component.center = center;
	}
	
	public virtual void SetParticle(bool ab_value)
	{
		if (ab_value)
		{
			go_particle.particleEmitter.emit = true;
		}
		else
		{
			go_particle.particleEmitter.emit = false;
		}
	}
	
	public virtual void ShowShoes(bool ab_value)
	{
		renderer.enabled = ab_value;
		foreach (Transform subShoe in gameObject.transform)
		{
			subShoe.renderer.enabled = ab_value;	
		}
	}
	
	public virtual void PutDownItem()
	{
		if (b_ready)
		{
			b_pickUp = false;
			SetParticle(true);
			ShowShoes(true);
			mouseCursor.SetCursor("DefaultCursor_icon");
			properties.o_currentIcon.Clear();
		}
	}
}
