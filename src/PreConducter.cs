/*
 * Drives a five-tab menu screen in a Unity scene. Start looks up tagged scene objects, wires every
 * button to a handler, and loads player stats, settings, items and mission flags from a SQLite
 * file through OnDataBaseInitial. Button handlers only change small state fields (tab number,
 * selected item, selected character and two visibility flags) and play a click clip. Update reads
 * those fields every frame, turns the matching lights, panels, models and Buy/Use buttons on, and
 * switches the others off. It also shows battery level and time each frame, and pauses the game
 * behind an alarm panel while the battery is low.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using System;
using System.Data;
using Mono.Data.Sqlite;

/// <summary>
/// Holds the menu state shared by the handlers and Update; handlers never toggle scene objects
/// themselves, so the view changes on the frame after a click.
/// </summary>
public class PreConducter : MonoBehaviour {
	[W_Header("Evrenia GUI Controller","",20,"YellowColor")]
	public string space0;
	[W_Header("Private & Static Variables","",13,"GreenColor")]
	public string space1;
	/// <summary>
	/// Selected tab, 1 to 5, set by the tab handlers; Update's switch picks the light and panel set
	/// from it, and any other value leaves them unchanged.
	/// </summary>
	private int lightstate =1;
	/// <summary>
	/// Selected item, 1 to 9; it is one-based while the item arrays are zero-based, so Update reads
	/// index inventoryswitch - 1.
	/// </summary>
	private int inventoryswitch = 1;
	/// <summary>
	/// Selected character model, 1 to 7, shown only while characters is true.
	/// </summary>
	private int characterswitch =1;
	public int exp;
	public int playmode;
	public int standard;
	/// <summary>
	/// True only while tab 2 is open; when false, Update hides all nine item models whatever
	/// inventoryswitch holds.
	/// </summary>
	private bool inventorys;
	/// <summary>
	/// True only while tab 3 is open; when false, all seven character models are hidden.
	/// </summary>
	private bool characters;
	/// <summary>
	/// Makes the low-battery pause fire once per low spell: OnShowAlarm clears it on entry and sets
	/// it again once the level is no longer low.
	/// </summary>
	public bool alarm_flag = true;
	/// <summary>
	/// Set in Start, so it refers to the latest instance whose Start has run and is null before any
	/// has.
	/// </summary>
	public static PreConducter Precons;
	public int mission_id;
	
	[W_Header("Character Objects","",13,"GreenColor")]
	public string spacec;
	public GameObject Cloud_Strife;
	public GameObject Monster;
	public GameObject Barbarian;
	public GameObject Skeleton;
	public GameObject Stone;
	public GameObject NinjaBarbarian;
	public GameObject Tycoon;

	[W_Header("Inventory Objects","",13,"GreenColor")]
	public string space2;
	public GameObject StarBlade;
	public GameObject NaviBlade;
	public GameObject TopBlade;
	public GameObject BottomBlade;
	public GameObject JapanBlade;
	public GameObject MainBlade;
	public GameObject FinalSword;
	public GameObject DragonSword;
	public GameObject DaggerChain;

	/// <summary>
	/// Filled by the raycast in Update and read right after it in the same frame.
	/// </summary>
	private RaycastHit hit;

	private GameObject light1;
	private GameObject light2;
	private GameObject light3;
	private GameObject light4;
	private GameObject light5;
	private GameObject CL;
	private GameObject ML;
	private GameObject IL;
	private GameObject SL;
	private GameObject LL;
	
	
	[W_Header("EF & BG sound Objects","",13,"GreenColor")]
	public string space3;
	public AudioSource auds;
	public AudioClip ac;
	public AudioClip resetaud;
	public AudioClip listclick;

	public AudioSource BG;
	public AudioSource EF;
	/// <summary>
	/// Static volumes loaded from the setting table; being static, they are shared by every
	/// instance and keep their values across scene loads.
	/// </summary>
	public static float bg_sound;
	public static float ef_sound;
	public Scrollbar bg_scroll;
	public Scrollbar ef_scroll;
	
	[W_Header("GUI Buttons","",13,"GreenColor")]
	public string space4;
	public Button Tab1;
	public Button Tab2;
	public Button Tab3;
	public Button Tab4;
	public Button Lanbtn;
	public Button Starblade;
	public Button Naviblade;
	public Button Topblade;
	public Button Bottomblade;
	public Button Japanblade;
	public Button Mainblade;
	public Button Finalsword;
	public Button DragonSwordbtn;
	public Button DaggerChainbtn;
	public Button CloudStrifeBtn;
	public Button MonsterBtn;
	public Button BarbarianBtn;
	public Button SkeletonBtn;
	public Button StoneBtn;
	public Button NinjaBarbarianBtn;
	public Button TycoonBtn;

	[W_Header("GUI GameObjects","",13,"GreenColor")]
	public string space5;
	public GameObject GUI_component;
	public GameObject m0intro;
	public GameObject m1intro;
	public GameObject m2intro;
	public GameObject m3intro;
	public GameObject m4intro;
	public GameObject m5intro;
	public GameObject introlist;
	public GameObject exitbtn;
	public GameObject Buybtn;
	public GameObject UseBtn;
	public GameObject charging;
	public Dropdown playmodes;
	public Dropdown standarddropdown;
	public GameObject Alarm_GUI;

	[W_Header("GUI TextViews","",13,"GreenColor")]
	public string space6;
	public Text levelvalue;
	public Text healthvalue;
	public Text damagevalue;
	public Text speedvalue;
	public Text itemvalue;
	public Text goldvalue;
	public Text expvalue;
	public Text processor_type;
	public Text graphic_type;
	public Text battery_level;
	public Text nowtime;
	public Text username;

	[W_Header("DataBase Associating","",13,"GreenColor")]
	public string space7;
	public string DBpath;
	public IDbConnection dbconn;
	public IDbCommand dbcmd;
	public IDataReader reader;
	/// <summary>
	/// Run in this order by OnDataBaseInitial; the readers pick columns by position, so the tables
	/// must keep those column orders.
	/// </summary>
	public string about_user_info = "SELECT * FROM userinfo";
	public string about_setting = "SELECT * FROM setting";
	public string about_item = "SELECT * FROM inventory";
	public string about_mission = "SELECT * FROM missionlist";
	/// <summary>
	/// Has no parameters, so every load sets this flag on row 1.
	/// </summary>
	public string about_set_nowmission = "UPDATE other SET nowmission = 1 WHERE id = 1";

	[W_Header("Inventory State","",13,"GreenColor")]
	public string space8;
	/// <summary>
	/// Shared row counter; OnDataBaseInitial sets it to 0 before the item and mission reads.
	/// </summary>
	public int i; // row index while reading the database
	/// <summary>
	/// Nine slots each, one per item row in table order, so the inventory table must hold at most
	/// nine rows; slot k matches inventoryswitch k+1.
	/// </summary>
	public string[] Itemname =  new string[9]; // Stored item's name
	public int[] ItemWorth = new int[9]; // stored item's gold
	/// <summary>
	/// 0 means not yet bought and any other value means bought; Update shows Buy only for 0.
	/// </summary>
	public int[] Itemsold = new int[9]; //it is selled item?
	public int[] Itemdamage = new int[9]; //damage of item
	public int[] Itemspeed = new int[9]; // speed of item
	/// <summary>
	/// 0 means not equipped; Start picks itemselecter from the entries equal to 1.
	/// </summary>
	public int[] Itemused = new int[9]; // it is used item?
	/// <summary>
	/// Price of the item shown, refreshed from ItemWorth each frame while the item tab is open.
	/// </summary>
	public int nowworth; //real worth
	public int nowgold;
	/// <summary>
	/// Index of an equipped item, set in Start.
	/// </summary>
	public int itemselecter;

	[W_Header("Mission State","",13,"GreenColor")]
	public string space9;
	/// <summary>
	/// One flag per mission row, read from the third column; 1 shows that mission's button and
	/// shadow.
	/// </summary>
	public int[] mission_state = new int[6];
	public GameObject[] missionbtn;
	public GameObject[] missionshadow;

	[W_Header("Userinfo Values","",13,"GreenColor")]
	public string space10;
	public int healthnum;
	public int damagenum;
	/// <summary>
	/// Starts at 1 but is replaced by the level read from userinfo.
	/// </summary>
	public int ranknum =1;
	public int expnum;
	
	/// <summary>
	/// Order matters here: OnDataBaseInitial must run before the volumes are applied, because it is
	/// what fills the static bg_sound and ef_sound values.
	/// </summary>
	void Start() {
		processor_type.text = SystemInfo.processorType;
		graphic_type.text = SystemInfo.graphicsDeviceName;
		
		Precons = this;
		
		// Each lookup needs an active object with that tag; if none is found the field stays null,
		// and Update then fails when it toggles that object.
		light1 = GameObject.FindGameObjectWithTag ("lg1");
		light2 = GameObject.FindGameObjectWithTag ("lg2");
		light3 = GameObject.FindGameObjectWithTag ("lg3");
		light4 = GameObject.FindGameObjectWithTag ("lg4");
		light5 = GameObject.FindGameObjectWithTag ("lg5");
		CL = GameObject.FindGameObjectWithTag ("cl");
		ML = GameObject.FindGameObjectWithTag ("ml");
		IL = GameObject.FindGameObjectWithTag ("il");
		SL = GameObject.FindGameObjectWithTag ("sl");
		LL = GameObject.FindGameObjectWithTag ("ol");

		// Both start hidden; Update turns introlist on in tab 1, and UseBtn follows the selected
		// item once the item tab opens.
		introlist.SetActive (false);
		UseBtn.SetActive(false);

		// Each handler only records a choice and plays a click; Update applies the choice on the
		// next frame.
		Tab1.onClick.AddListener (OnTab1);
		Tab2.onClick.AddListener (OnTab2);
		Tab3.onClick.AddListener (OnTab3);
		Tab4.onClick.AddListener (OnTab4);
		Lanbtn.onClick.AddListener (OnLan);
		
		Starblade.onClick.AddListener (Onstar);
		Naviblade.onClick.AddListener (Onnavi);
		Topblade.onClick.AddListener (Ontop);
		Bottomblade.onClick.AddListener (Onbottom);
		Japanblade.onClick.AddListener (Onjapan);
		Mainblade.onClick.AddListener (Onmain);
		Finalsword.onClick.AddListener (Onfinal);
		DragonSwordbtn.onClick.AddListener (OnDragonSword);
		DaggerChainbtn.onClick.AddListener (OnDaggerChain);

		CloudStrifeBtn.onClick.AddListener (OnCloud);
		MonsterBtn.onClick.AddListener (OnMonster);
		BarbarianBtn.onClick.AddListener (OnBarbarian);
		SkeletonBtn.onClick.AddListener (OnSkeleton);
		StoneBtn.onClick.AddListener (OnStone);
		NinjaBarbarianBtn.onClick.AddListener (OnNinjaBarbarian);
		TycoonBtn.onClick.AddListener (OnTycoon);

		OnDataBaseInitial ();
		
		BG.volume = bg_sound;
		EF.volume = ef_sound;
		bg_scroll.size = bg_sound;
		ef_scroll.size = ef_sound;

		// Scans all nine slots, so when several items are marked used the last one wins; when none
		// is, itemselecter keeps its previous value (0 for a fresh component).
		for (int i = 0; i < 9; i++) {
			if(Itemused[i] == 1){
				itemselecter = i;
			}
		}
	}

	/// <summary>
	/// Rebuilds the whole view every frame from the state fields, so the handlers only need to set
	/// numbers and flags.
	/// </summary>
	void Update () {
		OnShowAlarm ();
		OnBatteryManager ();

		// Casts a ray up to 1000 units from the main camera through the mouse; a hit tagged m0 to
		// m5 shows that mission's intro and hides the other five.
		if (Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit, 1000)) {
			// A hit on an object with any other tag matches no case, so the intros stay as they
			// were on the previous frame; only a miss hides them all.
			switch(hit.transform.tag){
			case "m0" :
				m0intro.SetActive (true);
				m1intro.SetActive (false);
				m2intro.SetActive (false);
				m3intro.SetActive (false);
				m4intro.SetActive (false);
				m5intro.SetActive (false);
				break;
			case "m1" :
				m0intro.SetActive (false);
				m1intro.SetActive (true);
				m2intro.SetActive (false);
				m3intro.SetActive (false);
				m4intro.SetActive (false);
				m5intro.SetActive (false);
				break;
			case "m2" :
				m0intro.SetActive (false);
				m1intro.SetActive (false);
				m2intro.SetActive (true);
				m3intro.SetActive (false);
				m4intro.SetActive (false);
				m5intro.SetActive (false);
				break;
			case "m3" :
				m0intro.SetActive (false);
				m1intro.SetActive (false);
				m2intro.SetActive (false);
				m3intro.SetActive (true);
				m4intro.SetActive (false);
				m5intro.SetActive (false);
				break;
			case "m4" :
				m0intro.SetActive (false);
				m1intro.SetActive (false);
				m2intro.SetActive (false);
				m3intro.SetActive (false);
				m4intro.SetActive (true);
				m5intro.SetActive (false);
				break;
			case "m5" :
				m0intro.SetActive (false);
				m1intro.SetActive (false);
				m2intro.SetActive (false);
				m3intro.SetActive (false);
				m4intro.SetActive (false);
				m5intro.SetActive (true);
				break;
			}
		} else {
			m0intro.SetActive (false);
			m1intro.SetActive (false);
			m2intro.SetActive (false);
			m3intro.SetActive (false);
			m4intro.SetActive (false);
			m5intro.SetActive (false);
		}
		
		// Each tab lights one lamp and one label panel (1 ML, 2 IL, 3 CL, 4 SL, 5 LL); the mission
		// list shows only on tab 1, and the exit button shows on every tab but 2.
		switch (lightstate) {
		case 1:
			light1.SetActive(true);
			light2.SetActive(false);
			light3.SetActive(false);
			light4.SetActive(false);
			light5.SetActive(false);
			ML.SetActive(true);
			CL.SetActive(false);
			IL.SetActive(false);
			SL.SetActive(false);
			LL.SetActive(false);
			introlist.SetActive(true);
			exitbtn.SetActive(true);
			break;
		case 2:
			light1.SetActive(false);
			light2.SetActive(true);
			light3.SetActive(false);
			light4.SetActive(false);
			light5.SetActive(false);
			ML.SetActive(false);
			CL.SetActive(false);
			IL.SetActive(true);
			SL.SetActive(false);
			LL.SetActive(false);
			introlist.SetActive(false);
			exitbtn.SetActive(false);
			break;
		case 3:
			light1.SetActive(false);
			light2.SetActive(false);
			light3.SetActive(true);
			light4.SetActive(false);
			light5.SetActive(false);
			ML.SetActive(false);
			CL.SetActive(true);
			IL.SetActive(false);
			SL.SetActive(false);
			LL.SetActive(false);
			introlist.SetActive(false);
			exitbtn.SetActive(true);
			break;
		case 4:
			light1.SetActive(false);
			light2.SetActive(false);
			light3.SetActive(false);
			light4.SetActive(true);
			light5.SetActive(false);
			ML.SetActive(false);
			CL.SetActive(false);
			IL.SetActive(false);
			SL.SetActive(true);
			LL.SetActive(false);
			introlist.SetActive(false);
			exitbtn.SetActive(true);
			break;
		case 5:
			light1.SetActive(false);
			light2.SetActive(false);
			light3.SetActive(false);
			light4.SetActive(false);
			light5.SetActive(true);
			ML.SetActive(false);
			CL.SetActive(false);
			IL.SetActive(false);
			SL.SetActive(false);
			LL.SetActive(true);
			introlist.SetActive(false);
			exitbtn.SetActive(true);
			break;
		default:
			break;
		}

		// With characterswitch at 3 on tab 3, only Barbarian stays active; values outside 1 to 7
		// leave the models as they were.
		if (characters == true) {
			switch (characterswitch) {
			case 1:
				Cloud_Strife.SetActive (true);
				Monster.SetActive (false);
				Barbarian.SetActive (false);
				Skeleton.SetActive (false);
				Stone.SetActive (false);
				NinjaBarbarian.SetActive (false);
				Tycoon.SetActive (false);
				break;
			case 2:
				Cloud_Strife.SetActive (false);
				Monster.SetActive (true);
				Barbarian.SetActive (false);
				Skeleton.SetActive (false);
				Stone.SetActive (false);
				NinjaBarbarian.SetActive (false);
				Tycoon.SetActive (false);
				break;
			case 3:
				Cloud_Strife.SetActive (false);
				Monster.SetActive (false);
				Barbarian.SetActive (true);
				Skeleton.SetActive (false);
				Stone.SetActive (false);
				NinjaBarbarian.SetActive (false);
				Tycoon.SetActive (false);
				break;
			case 4:
				Cloud_Strife.SetActive (false);
				Monster.SetActive (false);
				Barbarian.SetActive (false);
				Skeleton.SetActive (true);
				Stone.SetActive (false);
				NinjaBarbarian.SetActive (false);
				Tycoon.SetActive (false);
				break;
			case 5:
				Cloud_Strife.SetActive (false);
				Monster.SetActive (false);
				Barbarian.SetActive (false);
				Skeleton.SetActive (false);
				Stone.SetActive (true);
				NinjaBarbarian.SetActive (false);
				Tycoon.SetActive (false);
				break;
			case 6:
				Cloud_Strife.SetActive (false);
				Monster.SetActive (false);
				Barbarian.SetActive (false);
				Skeleton.SetActive (false);
				Stone.SetActive (false);
				NinjaBarbarian.SetActive (true);
				Tycoon.SetActive (false);
				break;
			case 7:
				Cloud_Strife.SetActive (false);
				Monster.SetActive (false);
				Barbarian.SetActive (false);
				Skeleton.SetActive (false);
				Stone.SetActive (false);
				NinjaBarbarian.SetActive (false);
				Tycoon.SetActive (true);
				break;
			default:
				break;
			}
		} else {
			Cloud_Strife.SetActive (false);
			Monster.SetActive (false);
			Barbarian.SetActive (false);
			Skeleton.SetActive (false);
			Stone.SetActive (false);
			NinjaBarbarian.SetActive (false);
			Tycoon.SetActive (false);
		}
		
		// Each case follows the same steps for slot k: show that model, copy ItemWorth[k-1] to
		// nowworth, then pick buttons. Unsold shows Buy only, sold but unused shows Use only, and
		// sold and used shows neither.
		if (inventorys == true) {
			switch (inventoryswitch) {
			case 1:
				StarBlade.SetActive (true);
				NaviBlade.SetActive (false);
				TopBlade.SetActive (false);
				BottomBlade.SetActive (false);
				JapanBlade.SetActive (false);
				MainBlade.SetActive (false);
				FinalSword.SetActive (false);
				DragonSword.SetActive (false);
				DaggerChain.SetActive (false);

				// Example: with inventoryswitch 1, slot 0 is read, so this price comes from the
				// first inventory row.
				nowworth = this.ItemWorth [inventoryswitch - 1];

				if(Itemsold[inventoryswitch-1] == 0){
					Buybtn.SetActive(true);
					UseBtn.SetActive(false);
				}else{
					Buybtn.SetActive(false);
					if(Itemused[inventoryswitch-1] == 0){
						UseBtn.SetActive(true);
					}else{
						UseBtn.SetActive(false);
					}
				}
				break;
			case 2:
				StarBlade.SetActive (false);
				NaviBlade.SetActive (true);
				TopBlade.SetActive (false);
				BottomBlade.SetActive (false);
				JapanBlade.SetActive (false);
				MainBlade.SetActive (false);
				FinalSword.SetActive (false);
				DragonSword.SetActive (false);
				DaggerChain.SetActive (false);

				nowworth = this.ItemWorth [inventoryswitch - 1];

				if(Itemsold[inventoryswitch-1] == 0){
					Buybtn.SetActive(true);
					UseBtn.SetActive(false);
				}else{
					Buybtn.SetActive(false);
					if(Itemused[inventoryswitch-1] == 0){
						UseBtn.SetActive(true);
					}else{
						UseBtn.SetActive(false);
					}
				}
				break;
			case 3:
				StarBlade.SetActive (false);
				NaviBlade.SetActive (false);
				TopBlade.SetActive (true);
				BottomBlade.SetActive (false);
				JapanBlade.SetActive (false);
				MainBlade.SetActive (false);
				FinalSword.SetActive (false);
				DragonSword.SetActive (false);
				DaggerChain.SetActive (false);

				nowworth = this.ItemWorth [inventoryswitch - 1];

				if(Itemsold[inventoryswitch-1] == 0){
					Buybtn.SetActive(true);
					UseBtn.SetActive(false);
				}else{
					Buybtn.SetActive(false);
					if(Itemused[inventoryswitch-1] == 0){
						UseBtn.SetActive(true);
					}else{
						UseBtn.SetActive(false);
					}
				}
				break;
			case 4:
				StarBlade.SetActive (false);
				NaviBlade.SetActive (false);
				TopBlade.SetActive (false);
				BottomBlade.SetActive (true);
				JapanBlade.SetActive (false);
				MainBlade.SetActive (false);
				FinalSword.SetActive (false);
				DragonSword.SetActive (false);
				DaggerChain.SetActive (false);

				nowworth = this.ItemWorth [inventoryswitch - 1];

				if(Itemsold[inventoryswitch-1] == 0){
					Buybtn.SetActive(true);
					UseBtn.SetActive(false);
				}else{
					Buybtn.SetActive(false);
					if(Itemused[inventoryswitch-1] == 0){
						UseBtn.SetActive(true);
					}else{
						UseBtn.SetActive(false);
					}
				}
				break;
			case 5:
				StarBlade.SetActive (false);
				NaviBlade.SetActive (false);
				TopBlade.SetActive (false);
				BottomBlade.SetActive (false);
				JapanBlade.SetActive (true);
				MainBlade.SetActive (false);
				FinalSword.SetActive (false);
				DragonSword.SetActive (false);
				DaggerChain.SetActive (false);

				nowworth = this.ItemWorth [inventoryswitch - 1];

				if(Itemsold[inventoryswitch-1] == 0){
					Buybtn.SetActive(true);
					UseBtn.SetActive(false);
				}else{
					Buybtn.SetActive(false);
					if(Itemused[inventoryswitch-1] == 0){
						UseBtn.SetActive(true);
					}else{
						UseBtn.SetActive(false);
					}
				}

				break;
			case 6:
				StarBlade.SetActive (false);
				NaviBlade.SetActive (false);
				TopBlade.SetActive (false);
				BottomBlade.SetActive (false);
				JapanBlade.SetActive (false);
				MainBlade.SetActive (true);
				FinalSword.SetActive (false);
				DragonSword.SetActive (false);
				DaggerChain.SetActive (false);

				nowworth = this.ItemWorth [inventoryswitch - 1];

				if(Itemsold[inventoryswitch-1] == 0){
					Buybtn.SetActive(true);
					UseBtn.SetActive(false);
				}else{
					Buybtn.SetActive(false);
					if(Itemused[inventoryswitch-1] == 0){
						UseBtn.SetActive(true);
					}else{
						UseBtn.SetActive(false);
					}
				}
				break;
			case 7:
				StarBlade.SetActive (false);
				NaviBlade.SetActive (false);
				TopBlade.SetActive (false);
				BottomBlade.SetActive (false);
				JapanBlade.SetActive (false);
				MainBlade.SetActive (false);
				FinalSword.SetActive (true);
				DragonSword.SetActive (false);
				DaggerChain.SetActive (false);

				nowworth = this.ItemWorth [inventoryswitch - 1];

				if(Itemsold[inventoryswitch-1] == 0){
					Buybtn.SetActive(true);
					UseBtn.SetActive(false);
				}else{
					Buybtn.SetActive(false);
					if(Itemused[inventoryswitch-1] == 0){
						UseBtn.SetActive(true);
					}else{
						UseBtn.SetActive(false);
					}
				}
				break;
			case 8:
				StarBlade.SetActive(false);
				NaviBlade.SetActive(false);
				TopBlade.SetActive(false);
				BottomBlade.SetActive(false);
				JapanBlade.SetActive(false);
				MainBlade.SetActive(false);
				FinalSword.SetActive(false);
				DragonSword.SetActive(true);
				DaggerChain.SetActive(false);

				nowworth = this.ItemWorth [inventoryswitch - 1];

				if(Itemsold[inventoryswitch-1] == 0){
					Buybtn.SetActive(true);
					UseBtn.SetActive(false);
				}else{
					Buybtn.SetActive(false);
					if(Itemused[inventoryswitch-1] == 0){
						UseBtn.SetActive(true);
					}else{
						UseBtn.SetActive(false);
					}
				}
				break;
			case 9:
				StarBlade.SetActive(false);
				NaviBlade.SetActive(false);
				TopBlade.SetActive(false);
				BottomBlade.SetActive(false);
				JapanBlade.SetActive(false);
				MainBlade.SetActive(false);
				FinalSword.SetActive(false);
				DragonSword.SetActive(false);
				DaggerChain.SetActive(true);

				nowworth = this.ItemWorth [inventoryswitch - 1];

				if(Itemsold[inventoryswitch-1] == 0){
					Buybtn.SetActive(true);
					UseBtn.SetActive(false);
				}else{
					Buybtn.SetActive(false);
					if(Itemused[inventoryswitch-1] == 0){
						UseBtn.SetActive(true);
					}else{
						UseBtn.SetActive(false);
					}
				}
				break;
			default:
				break;
			}
		} else {
			StarBlade.SetActive (false);
			NaviBlade.SetActive (false);
			TopBlade.SetActive (false);
			BottomBlade.SetActive (false);
			JapanBlade.SetActive (false);
			MainBlade.SetActive (false);
			FinalSword.SetActive (false);
			DragonSword.SetActive (false);
			DaggerChain.SetActive (false);
		}

		// Both scrollbar values are set to 0 at the end of every frame, after all other view
		// updates.
		bg_scroll.value = 0; //background music scroll bar initialize
		ef_scroll.value = 0; //effect sound scroll bar initialize
	}

	/// <summary>
	/// Tab 1 hides both the item and character models, as tabs 4 and 5 do.
	/// </summary>
	void OnTab1(){
		lightstate = 1;
		
		auds.clip = ac;
		auds.Play ();
		
		inventorys = false;
		characters = false;
	}
	
	/// <summary>
	/// Tab 2 is the only tab that shows item models.
	/// </summary>
	void OnTab2(){
		lightstate = 2;
		
		auds.clip = ac;
		auds.Play ();
		
		inventorys = true;
		characters = false;
	}
	
	/// <summary>
	/// Tab 3 is the only tab that shows character models.
	/// </summary>
	void OnTab3(){
		lightstate = 3;
		
		auds.clip = ac;
		auds.Play ();
		
		inventorys = false;
		characters = true;
	}
	
	void OnTab4(){
		lightstate = 4;
		
		auds.clip = ac;
		auds.Play ();
		
		inventorys = false;
		characters = false;
	}

	void OnLan(){
		lightstate = 5;
		
		auds.clip = ac;
		auds.Play ();
		
		inventorys = false;
		characters = false;
	}
	
	/// <summary>
	/// Item handlers only pick the slot, and the model and buttons change only while the item tab
	/// is open; they play listclick, while tab handlers play ac.
	/// </summary>
	void Onstar(){
		inventoryswitch = 1;
		auds.clip = listclick;
		auds.Play ();
	}
	
	void Onnavi(){
		inventoryswitch = 2;
		auds.clip = listclick;
		auds.Play ();
	}
	
	void Ontop(){
		inventoryswitch = 3;
		auds.clip = listclick;
		auds.Play ();
	}
	
	void Onbottom(){
		inventoryswitch = 4;
		auds.clip = listclick;
		auds.Play ();
	}
	
	void Onjapan(){
		inventoryswitch = 5;
		auds.clip = listclick;
		auds.Play ();
	}
	
	void Onmain(){
		inventoryswitch = 6;
		auds.clip = listclick;
		auds.Play ();
	}
	
	void Onfinal(){
		inventoryswitch = 7;
		auds.clip = listclick;
		auds.Play ();
	}
	
	void OnDragonSword(){
		inventoryswitch = 8;
		auds.clip = listclick;
		auds.Play ();
	}
	
	void OnDaggerChain(){
		inventoryswitch = 9;
		auds.clip = listclick;
		auds.Play ();
	}
	
	/// <summary>
	/// Character handlers work the same way on characterswitch and take effect only while tab 3 is
	/// open.
	/// </summary>
	void OnCloud(){
		characterswitch = 1;
		auds.clip = listclick;
		auds.Play ();
	}
	
	void OnMonster(){
		characterswitch = 2;
		auds.clip = listclick;
		auds.Play ();
	}
	
	void OnBarbarian(){
		characterswitch = 3;
		auds.clip = listclick;
		auds.Play ();
	}
	
	void OnSkeleton(){
		characterswitch = 4;
		auds.clip = listclick;
		auds.Play ();
	}
	
	void OnStone(){
		characterswitch = 5;
		auds.clip = listclick;
		auds.Play ();
	}
	
	void OnNinjaBarbarian(){
		characterswitch = 6;
		auds.clip = listclick;
		auds.Play ();
	}
	
	void OnTycoon(){
		characterswitch = 7;
		auds.clip = listclick;
		auds.Play ();
	}



	/// <summary>
	/// Expects missionbtn and missionshadow to hold at least six entries each, in the same order as
	/// the mission rows.
	/// </summary>
	void ShowMissionBtn(){
		for (int i = 0; i < 6; i++) {
			if(mission_state[i] == 1){
				missionbtn[i].SetActive(true);
				missionshadow[i].SetActive(true);
			}else{
				missionbtn[i].SetActive(false);
				missionshadow[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// SystemInfo.batteryLevel runs from 0 to 1, so 0.57 shows as "57%". The status is compared by
	/// its enum name, so only the Charging state shows the icon.
	/// </summary>
	void OnBatteryManager(){
		battery_level.text = (SystemInfo.batteryLevel*100).ToString()+"%";
		if(SystemInfo.batteryStatus.ToString () == "Charging"){
			charging.SetActive(true);
		}else{
			charging.SetActive(false);
		}
	}

	/// <summary>
	/// Called first in Update, so the pause and panel swap take effect on the same frame as the
	/// rest of the view.
	/// </summary>
	void OnShowAlarm(){
		if(SystemInfo.batteryLevel >= 0 && (SystemInfo.batteryLevel*100) < 25){ // battery level is low (-1: no battery)
			// Example: at 0.2 the level is 20, below 25, so the game freezes once with time scale
			// 0 and the main GUI is swapped for the alarm; later low frames skip this because the
			// flag is already cleared.
			if(alarm_flag == true){				// first on low state
				alarm_flag = false;
				Time.timeScale = 0;
				GUI_component.SetActive(false);
				Alarm_GUI.SetActive(true);
			}
		}else{
			// Runs on every frame where the level is 25 percent or more or unknown, so each of
			// those frames sets time scale back to 1 and shows the main GUI.
			alarm_flag = true;
			Time.timeScale = 1;
			GUI_component.SetActive(true);
			Alarm_GUI.SetActive(false);
		}
		// Uses the current culture's default date and time format.
		nowtime.text = System.DateTime.Now.ToString ();
	}

	/// <summary>
	/// Binds a named value to the command instead of placing it in the SQL text; parameters stay on
	/// the command until they are cleared.
	/// </summary>
	static void AddParameter(IDbCommand command, string name, object value){
		IDbDataParameter parameter = command.CreateParameter ();
		parameter.ParameterName = name;
		parameter.Value = value;
		command.Parameters.Add (parameter);
	}
	
	/// <summary>
	/// Opens one connection and reuses a single command for six statements in a fixed order,
	/// closing each reader before the next ExecuteReader on the same connection.
	/// </summary>
	public void OnDataBaseInitial(){
		i = 0;
		
		DBpath = "URI=file:C:/ProgramData/Evrenia/DB/total.db";
		// Any exception from here on, such as a missing table or a non-numeric text column, stops
		// the rest of the load, including the volume setup in Start.
		dbconn = new SqliteConnection (DBpath);
		dbconn.Open ();
		dbcmd = dbconn.CreateCommand ();
		
		dbcmd.CommandText = about_user_info;
		reader = dbcmd.ExecuteReader();
		// Values come by column position, and with several userinfo rows the last row's values
		// remain. Level, health, damage and gold are read as text and parsed, so a non-numeric
		// value throws FormatException, while exp is read as an integer.
		while(reader.Read()){
			ranknum = int.Parse (reader.GetString(1));
			healthnum = int.Parse (reader.GetString(2));
			damagenum = int.Parse (reader.GetString(3));
			speedvalue.text = reader.GetString(4);
			itemvalue.text = reader.GetString(5);
			goldvalue.text = reader.GetString(6);
			nowgold = int.Parse(reader.GetString(6));
			expnum = reader.GetInt32(7);
		}
		reader.Close ();
		reader = null;
		
		dbcmd.CommandText = about_setting;
		reader = dbcmd.ExecuteReader();
		// Column 1 is the effect volume and column 2 the background volume. Both are parsed from
		// text, with the current culture deciding the decimal separator.
		while(reader.Read()){
			ef_sound = float.Parse(reader.GetString(1));
			bg_sound = float.Parse(reader.GetString(2));
			playmode = reader.GetInt32(3);
			standard = reader.GetInt32(4);
			username.text = reader.GetString(5);
		}
		reader.Close ();
		reader = null;

		dbcmd.CommandText = about_item;
		reader = dbcmd.ExecuteReader();
		// i counts item rows from 0, because the two reads above leave it untouched.
		while(reader.Read()){
			Itemname[i] = reader.GetString(1);
			ItemWorth[i] = reader.GetInt32(2);
			Itemsold[i] = reader.GetInt32(3);
			Itemdamage[i] = reader.GetInt32(4);
			Itemspeed[i] = reader.GetInt32(5);
			Itemused[i] = reader.GetInt32(6);
			i++;
		}
		reader.Close ();
		reader = null;

		i = 0;
		dbcmd.CommandText = about_mission;
		reader = dbcmd.ExecuteReader();
		while(reader.Read()){
			// Only the third column, the state flag, is kept per row; six slots mean at most six
			// mission rows.
			mission_state[i] = reader.GetInt32(2);
			i++;
		}
		reader.Close ();
		reader = null;

		i = 0;
		dbcmd.CommandText = about_set_nowmission;
		// ExecuteReader is used for the update too; the statement runs when the reader is created,
		// and the reader is closed straight away.
		reader = dbcmd.ExecuteReader();
		reader.Close ();
		reader = null;

		// Turns each full 1000 exp into one level, 50 health and 7 damage. Example: rank 3, health
		// 200, damage 20 and exp 2350 become rank 5, health 300, damage 34 and exp 350.
		if(expnum >= 1000){
			ranknum = expnum / 1000 + ranknum;
			healthnum = 50 * (expnum / 1000) + healthnum;
			damagenum = 7 * (expnum / 1000) + damagenum;
			expnum = expnum % 1000;
		}

		// Writes the leveled stats back to row 1 so the conversion is not applied again on the
		// next load.
		string aboutuserdata = "UPDATE userinfo SET level = @level, health = @health, damage = @damage, exp = @exp WHERE id = 1";
		dbcmd.CommandText = aboutuserdata;
		AddParameter (dbcmd, "@level", ranknum);
		AddParameter (dbcmd, "@health", healthnum);
		AddParameter (dbcmd, "@damage", damagenum);
		AddParameter (dbcmd, "@exp", expnum);
		reader = dbcmd.ExecuteReader();
		reader.Close ();
		reader = null;
		// Clears the four parameters so later commands on dbcmd don't carry them.
		dbcmd.Parameters.Clear ();

		// Dropdown values are zero-based option indexes, so the stored playmode and standard must
		// be valid option numbers.
		playmodes.value = playmode;
		standarddropdown.value = standard;

		// Must run after the mission read, because it reads mission_state.
		ShowMissionBtn ();

		// The labels show the values after the level conversion, matching what was written back.
		levelvalue.text = ranknum.ToString ();
		healthvalue.text = healthnum.ToString ();
		damagevalue.text = damagenum.ToString ();
		expvalue.text = expnum.ToString();

	}
}
