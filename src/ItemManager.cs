/*
 * Runs a three-slot item bar whose slot sprites are found as UseItem1 to UseItem3. ItemGet hides a
 * picked scene item, saves its sprite name and shows it in the first empty slot, scaled to fit 86
 * units. Update raycasts the first touch and, when it begins over a slot, calls UseItem, which
 * forwards that slot's sprite name to Manager and its number to BtnManager. Arrays are indexed 0
 * to 2, while slot names and messages use 1 to 3.
 */
using UnityEngine;

public class ItemManager : MonoBehaviour {

	//アイテムマネージャ
	//ルール、１のステージからアイテムを得る事が出来て、そのゲット地点からアイテムの取得が可能
	private GameObject Manager;
	//　ボタンマネージャ
	private GameObject BtnManager;
	private BtnManager BM;
	private bool ItemBoxFlg;
	private int StageItem;
 	//アイテム格納
	//文字列の大きさの都合上スプライト名で判別
	private string[] SpriteName = new string[3];
	private tk2dSprite[] UseItemSprite= new tk2dSprite[3];
	//空き場所の決定と表記
	private int ItemEmpty;
	private GameObject[] UseItemObj = new GameObject[3];
	private int ItemBoxCnt;
	private string ItemName;
	public bool ResetBtn;

	/// <summary>
	/// With ResetBtn set, every PlayerPrefs entry is deleted in Awake, before any Start reads saved
	/// data.
	/// </summary>
	void Awake(){
		if (ResetBtn) {
						PlayerPrefs.DeleteAll ();
				}
	}

	// Use this for initialization
	void Start () {
		
		Manager = GameObject.Find ("Manager");
		BtnManager = GameObject.Find ("BtnManager");
		BM = GameObject.Find ("BtnManager").GetComponent<BtnManager> ();
		
		for (int a = 0; a < UseItemSprite.Length; a++) {
		UseItemSprite [a] = GameObject.Find ("UseItem" + (a + 1)).GetComponent<tk2dSprite> ();
		UseItemObj [a] = GameObject.Find ("UseItem" + (a + 1));
		}
	}
	
	void Update(){
		if (Input.touchCount != 0){
				Ray TouchPointPos = Camera.main.ScreenPointToRay (Input.GetTouch(0).position); 
				RaycastHit hit;

				if(Physics.Raycast(TouchPointPos,out hit,Mathf.Infinity)){
					foreach(GameObject ChildObj in UseItemObj){
						if(Input.GetTouch(0).phase == TouchPhase.Began && hit.transform == ChildObj.transform){
							if (Input.touchCount > 0) {
								// Uses the item once, however many touches there are.
								foreach (Touch touch in Input.touches) {
										//名前の末尾の番号をintに直す。
										int ItemNum = int.Parse (hit.transform.name.Substring (7, 1));
										UseItem (ItemNum);
										break;
								}
								
							}
						}
					}
				}
			
		}
	}
	

	
	//アイテムを使う（オブジェクトをクリック）
	public void UseItem (int UseItemNum) {
		// A slot with its renderer off is empty and is ignored.
		if (UseItemSprite [UseItemNum-1].renderer.enabled) {
				SpriteName [UseItemNum-1] = UseItemSprite [UseItemNum-1].GetCurrentSpriteDef ().name;
				Manager.SendMessage ("UseItem", SpriteName [UseItemNum-1]);
				BtnManager.SendMessage ("UseItemFrame", UseItemNum);
		}
	}
	public void UseItemViewDisable(string UseItemName) {
		bool Empty = false;
			for (int a = 0; a < UseItemSprite.Length; a++) {
				if (UseItemName == SpriteName [a]) {	
					SpriteName [a] = "";
					UseItemSprite [a].gameObject.renderer.enabled = false;
					UseItemSprite [a].scale = Vector3.one;
					BtnManager.SendMessage ("FrameChange", a+1);
					// Slot contents are saved under the slot index as text, "0" to "2", the same
					// keys ItemGet writes.
					PlayerPrefs.DeleteKey (""+a);
				}
				//開かれてないやつの番号
				if (UseItemSprite [a].renderer.enabled == false && Empty == false) {
					Empty = true;
					ItemEmpty =a;
				}
			}
	}
	
	//枠を隠す
	public void UseItemFrameDisable(string UseItemName) {
		for (int a = 0; a < UseItemSprite.Length; a++) {
			if (SpriteName[a] == UseItemName) {
				BtnManager.SendMessage ("UseItemFrame", a+1);
			}
		}
	}
	//入る
	public void ItemGet(int MessageArgment) {
		Singleton<SoundManager>.Instance.PlaySE ("アイテムゲット");
		tk2dSprite ItemSprite = GameObject.Find ("Item" + MessageArgment).GetComponent<tk2dSprite> ();
		ItemSprite.gameObject.SetActive (false);
		//スプライト名を参照
		string ItemSpriteName = ItemSprite.GetCurrentSpriteDef().name;
		PlayerPrefs.SetString("Item"+MessageArgment,ItemSpriteName);
		//0-aを繰り返す
		//使うアイテムアイコンに名称を一致させる処理
		for (int a = 0; a < UseItemSprite.Length; a++) {
			//空いているアイテムフレームに表示される
			if (UseItemSprite[a].renderer.enabled == false && a < UseItemSprite.Length) {
				//描画画像を変える
				UseItemSprite [a].spriteId = ItemSprite.spriteId;
				PlayerPrefs.SetString(""+a,UseItemSprite [a].GetCurrentSpriteDef().name);
				SpriteName[a] = ItemSpriteName;
				//埋まったので表示領域有に
				UseItemSprite [a].gameObject.renderer.enabled = true;
				UseItemSprite [a].gameObject.collider.enabled = true;
				// Scale is reset to one before measuring, so the bounds reflect the sprite at a
				// known scale.
				UseItemSprite [a].scale = Vector3.one;
				//スプライトのサイズを得て
				Vector3 Size =  UseItemSprite [a].GetUntrimmedBounds ().size;
				//大きい方を得て
				float BIG = Mathf.Max(Size.x, Size.y);
				//大きさを決定して
				float Picto = (86 / BIG);
				UseItemSprite[a].scale = new Vector3(Picto, Picto, 1);
				
				break;
			}
		}
		ItemEmpty++;
	}
}
