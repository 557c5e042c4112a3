/*
 * Runs the touchable objects on a staged dungeon puzzle's pages. Each object carries a serialized
 * NSetting that says what it needs, what it gives and which scene objects it toggles, plus a small
 * NState lock flag. OnTouch and OnDrop implement a generic flow: a locked object unlocks, then
 * hands out a reward. The OnTouch_test and Onclick/OnClick_Phase handlers instead script fixed
 * steps. They branch on the shared DdScene_MainGame.instance._state and on the label text of the
 * selected inventory slot. Correct steps consume the held item, grant rewards through UnlockItem,
 * open quiz windows through OnTouch_Quiz or minigames through MainGame, and advance _state so the
 * next step's branch applies.
 */
using System;
using Zensator.Dino;
using LeTai.TrueShadow;
using UnityEngine;
using UnityEngine.UI;

namespace Zensator.DinoDungeonExplorer
{
	/// <summary>
	/// One instance per touchable object on a page. RewardItemID doubles as the object's identity:
	/// handlers compare it to decide which object was touched, and they scan a page's _pageObjects
	/// for it to hide or reveal partners. UnlockItem clears it once the item is granted. Each phase
	/// handler reacts to its own set of _state values, then runs trailing checks on RewardItemID
	/// whatever the state. Any handler can be invoked on any instance.
	/// </summary>
	public class DdDungeonPageObject : DdBaseObject
	{

        /// <summary>
        /// Serialized per-object configuration. Several fields are also progress markers changed at
        /// runtime: QuizID, MinigameType, ConditionItemIDs[0] and the reward fields are cleared
        /// once used. A later touch therefore falls through to the next step instead of repeating
        /// the first one.
        /// </summary>
        [Serializable]
        public class NSetting
        {
            public string ObjectID = "";
            /// <summary>
            /// Applied once in Awake. False leaves the object hidden until a handler activates it.
            /// The staged reveals of the Item31, Item73, Item78, Item85, Item68 and Item70 objects
            /// work this way.
            /// </summary>
            public bool Active = true;
            //--
            public string[] ConditionItemIDs = new string[] {};
            /// <summary>
            /// When set, a locked object starts this quiz through MainGame.StartQuiz. A successful
            /// result clears it and unlocks the object; a failure leaves it set, so the next touch
            /// starts the quiz again.
            /// </summary>
            public string QuizID;
            /// <summary>
            /// None means no minigame. OnTouch treats any other value as an unlock path. The GoPage
            /// and GoHome helpers and some phase branches start a minigame only when this holds one
            /// specific value (Minigame2, 4, 5, 6 or 7). They reset it to None after a win, so the
            /// same minigame is not offered twice.
            /// </summary>
            public eMinigameType MinigameType;
            /// <summary>
            /// Shown in an OK message box when a locked object has no item, quiz or minigame left
            /// to open it. An empty string shows nothing, and the touch simply returns.
            /// </summary>
            public string LockMessage;
            /// <summary>
            /// Shown when the held item satisfies ConditionItemIDs[0]. If it is empty the box is
            /// skipped, but the item is still removed from the inventory.
            /// </summary>
            public string UnlockMessage;
            /// <summary>
            /// After a reward chain runs, the object is deactivated when this is true and set
            /// active when false. SetActive(!UnlockDestroy) can therefore re-show an object that a
            /// handler hid just before calling UnlockItem.
            /// </summary>
            public bool UnlockDestroy;
            /// <summary>
            /// Read only by OnTouch_Quiz for quiz 4. True shows that quiz window's UI_QuizReward
            /// panel instead of opening the question.
            /// </summary>
            public bool isCorrect;
            //--
            public string RewardItemID;
            /// <summary>
            /// Passed to the reward popup together with the item. Both reward branches of the chain
            /// clear it.
            /// </summary>
            public string RewardExplanation;
            /// <summary>
            /// Text written into the scene's TI_text when this object is touched but is not the
            /// current step's target. An empty string suppresses the message.
            /// </summary>
            public string Text_TI;
            /// <summary>
            /// Second choice in the reward chain, used only when RewardItemID is already empty. It
            /// is cleared after MainGame.OpenRewardObject runs.
            /// </summary>
            public string RewardObjectID;
            /// <summary>
            /// Page to open. Zero or negative means none. The reward chain never clears it, so an
            /// unlocked object left active opens the page again on each later chain run. Several
            /// sign branches use it only as an on/off switch for their popup or state change.
            /// </summary>
            public int OpenPageID;

            //--
     
            public GameObject Hint_Spider;
            public GameObject Hint_Turtle;
            public GameObject Hint_Rock;
            public GameObject Hint_Door;
            public GameObject Hint_Fish;
            public GameObject Hint_Tree;
            /// <summary>
            /// Per-step hint markers. A handler hides the matching one when its step is solved.
            /// Hint_Stone is indexed 0, 1 and 2 by the BackStage1_2_2 and RightStone branches for
            /// the Item21, Item22 and Item23 objects. Objects that reach those branches need at
            /// least three entries.
            /// </summary>
            public GameObject[] Hint_Stone;

            /// <summary>
            /// Effect objects that handlers switch on when a blocker is removed. This class only
            /// ever activates them and never hides them again.
            /// </summary>
            public GameObject Smoke_Rock;
            public GameObject Smoke_Fish;
            public GameObject Smoke_Tree;
            public GameObject Smoke_Monkey;
            public GameObject Smoke_Myobi;
            public GameObject Smoke_Sand;
            public GameObject Smoke_turtle_left;
            public GameObject Smoke_turtle_right;
            /// <summary>
            /// Shared hint button. Handlers switch its Animator between Hint_Active and Hint_Idle,
            /// toggle its Button.interactable, and colour the Image held by its DdWindow_Hint white
            /// (enabled) or gray (disabled). The referenced object therefore needs all of these
            /// components.
            /// </summary>
            public GameObject Hint;
            public GameObject Hint_Box;
            /// <summary>
            /// Page whose DdDungeonPage._pageObjects list many handlers scan to find partner
            /// objects by RewardItemID. Awake fills it with the parent GameObject when it is left
            /// unset.
            /// </summary>
            public GameObject DungeonPage;
            /// <summary>
            /// Shown after the Item01/Item02 choice in Toad_Lock: Block_left when Item03 was taken,
            /// Block_right when Item04 was.
            /// </summary>
            public GameObject Block_left;
            public GameObject Block_right;
            public GameObject Block_turtle;
            /// <summary>
            /// Door_up and Door_down are switched on by the held-item check at the end of
            /// OnTouch_test, and DoorState plays Door_Active only once both are active. Door_middle
            /// is activated on every Item26/Item27 object in the Redstone step, so each of those
            /// objects needs its own reference.
            /// </summary>
            public GameObject Door_up;
            public GameObject Door_down;
            public GameObject Door_middle;
            /// <summary>
            /// Its first child is the loaded stage. OnTouch_Quiz reads that child's name to pick
            /// the question level. Several handlers look up Page1 or Page2 by name as direct
            /// children of it, and a missing page throws at the following GetComponent call.
            /// </summary>
            public GameObject StageRoot;
            /// <summary>
            /// End popups, each shown by one branch: phase1 by the Item29 sign, phase2 by the
            /// Item46 object, phase3 by the Item78 sign, phase4 by GoFinal, and phase6 by the
            /// Item70 object.
            /// </summary>
            public GameObject Popup_final_phase1;
            public GameObject Popup_final_phase2;
            public GameObject Popup_final_phase3;
            public GameObject Popup_final_phase4;
            public GameObject Popup_final_phase6;
            /// <summary>
            /// Stone groups that Onclick_Phase2_1 recolours when Item71, Item72 or Item73 is
            /// dropped on the Item60 object. Every element needs an Animator with the matching
            /// 2_1Stone state.
            /// </summary>
            public GameObject[] Reds;
            public GameObject[] Blues;
            public GameObject[] Yellows;
            /// <summary>
            /// Jewel_Y, Jewel_B and Jewel_G are played by OnClick_Phase5 when Item66, Item88 or
            /// Item89 is dropped on the Item64 object.
            /// </summary>
            public GameObject Jewel_Y;
            public GameObject Jewel_B;
            public GameObject Jewel_G;



            /// <summary>
            /// Counts the correct Item76 drops on the Item77 tree that only played the shake
            /// animation. The fifth drop, reached when this equals 4, completes the step.
            /// </summary>
            public int number = 0;
            /// <summary>
            /// Same counter for the Item65 drops on the Item83 tree in OnClick_Phase5.
            /// </summary>
            public int number_stage5 = 0;

        }
        public NSetting Setting = new NSetting();

        /// <summary>
        /// Runtime flag kept apart from the configuration. The code here only ever assigns false to
        /// Locked. Its starting value therefore decides whether OnTouch takes the unlock path and
        /// whether UnlockItem does anything at all.
        /// </summary>
        [Serializable]
        public class NState
		{
			public bool Locked;
		}
		public NState State = new NState();

		/// <summary>
		/// Runs before any touch. The parent fallback matters because most handlers call
		/// GetComponent&lt;DdDungeonPage&gt;() on DungeonPage and read _pageObjects without a null
		/// check.
		/// </summary>
		public virtual void Awake()
		{
			this.gameObject.SetActive(Setting.Active);

			if( Setting.DungeonPage == null )
				Setting.DungeonPage = this.gameObject.transform.parent.gameObject;
		}
		/// <summary>
		/// Generic flow for objects not driven by _state. A locked object tries, in order, the held
		/// item against ConditionItemIDs[0], then QuizID, then MinigameType; with none left it
		/// shows LockMessage and stops. An unlocked object gets the first non-empty reward of
		/// RewardItemID, RewardObjectID and OpenPageID, then UnlockDestroy is applied. Example: an
		/// unlocked object with RewardItemID set, OpenPageID 3 and UnlockDestroy false gives the
		/// item on the first touch and opens page 3 on the second, because the first touch cleared
		/// RewardItemID.
		/// </summary>
		public virtual void OnTouch()
		{
			Debug.Log("[OnTouch]"+this.name);

			//--
			if( State.Locked )
			{
				// Unlike the phase handlers, this test compares the slot's ItemID rather than the
				// text of its ItemName label. A null selection falls through to the quiz and
				// minigame checks.
				DdInventorySlot item = DdInventorySlot.Selected;
                if (Setting.ConditionItemIDs.Length != 0 && item != null && Setting.ConditionItemIDs[0] == item.ItemID)
				{
					{
						// The item is consumed and the condition cleared here. The object unlocks
						// below only if no quiz or minigame is still pending.
						if( string.IsNullOrEmpty( Setting.UnlockMessage ) == false )
							MainGame.ShowMessageBox(eMessageBoxType.OK, Setting.UnlockMessage, null);
						//--
						Inventory.RemoveItem(item.ItemID);
						//--
						Setting.ConditionItemIDs[0] = "";
					}
				}
				else if( string.IsNullOrEmpty( Setting.QuizID ) == false )
				{
					// On success the callback clears QuizID and Locked and re-enters OnTouch,
					// which then goes straight to the reward chain. On failure nothing changes.
					MainGame.StartQuiz(Setting.QuizID,(succeed)=>
					{
						if( succeed == false ) return;
						//--
						Setting.QuizID = "";
						State.Locked = false;
						OnTouch();
					});
				}
				else if( Setting.MinigameType != eMinigameType.None )
				{
					// Same pattern as the quiz: a win clears MinigameType and Locked, then
					// re-enters OnTouch for the reward. A loss leaves the object locked with its
					// minigame still set.
					MainGame.StartMinigame(Setting.MinigameType,(succeed)=>
					{
						Debug.Log("[MiniGame]Result:"+succeed.ToString());
						if( succeed == false ) return;
						//--
						Setting.MinigameType = eMinigameType.None;
						State.Locked = false;
						OnTouch();
					});
				}
				else
				{
					//--
					if( string.IsNullOrEmpty( Setting.LockMessage ) == false )
						MainGame.ShowMessageBox(eMessageBoxType.OK, Setting.LockMessage, null);

					// Returning here keeps a locked object out of the reward chain below.
					return;
				}
				//--
				if(     string.IsNullOrEmpty( Setting.QuizID ) == true
				    &&  Setting.MinigameType == eMinigameType.None )
				{
					// Reached after the item branch, or right after a quiz or minigame was
					// started. In the second case QuizID or MinigameType is normally still set at
					// this point, so the object stays locked until the callback unlocks it.
					State.Locked = false;
				}
			}

			//--
			if( State.Locked == false )
			{

                // Only one reward per pass: the first non-empty field wins, and the two
                // item/object fields are cleared after use. The closing SetActive hides the object
                // when UnlockDestroy is true and otherwise leaves it visible for the next reward.
                if ( string.IsNullOrEmpty( Setting.RewardItemID ) == false )
				{
					//--
					Inventory.AddItem(Setting.RewardItemID);
					MainGame.OpenRewardItemPopup(Setting.RewardItemID , Setting.RewardExplanation );
					//--
					Setting.RewardItemID = "";
					Setting.RewardExplanation = "";
				}
				else if( string.IsNullOrEmpty( Setting.RewardObjectID ) == false )
				{
					//--
					MainGame.OpenRewardObject( Setting.RewardObjectID );
					//--
					Setting.RewardObjectID = "";
					Setting.RewardExplanation = "";
				}
				else if( Setting.OpenPageID > 0 )
				{
					MainGame.OpenDungeonPage( Setting.OpenPageID );
				}

				//--
				this.gameObject.SetActive( Setting.UnlockDestroy == false );
			}
		}

		/// <summary>
		/// A drop is handled as a touch with the dropped slot selected. The selection stays in
		/// DdInventorySlot.Selected after the call, so later touches still see it.
		/// </summary>
		public virtual void OnDrop(DdInventorySlot item)
		{
			//--
			DdInventorySlot.Selected = item;
			//--
			this.OnTouch();
		}

        /// <summary>
        /// Stage 1, page 1 script. The _state branch handles the step in progress. Two checks then
        /// run whatever the state: one hands out the Item18 and Item31 objects, the other accepts
        /// Item15, Item16 or Item18 dropped on the Item13 door. Touching a wrong object shows its
        /// own Text_TI; the right item on a wrong object shows a fixed rejection message instead.
        /// </summary>
        public virtual void OnTouch_test()
        {

            Debug.Log("[OnTouch]" + this.name);
            // The drop sound plays on every call, before any check, including touches that change
            // nothing.
            JSoundManager.Instance.PlayEffectSync("Drop", 1f, 0);
            if (DdScene_MainGame.instance._state == eCombinationState.Stage1_1)
            {
                // In Stage1_1 the Item10 and Item11 objects are taken by touch alone, and every
                // other object shows its Text_TI.
                if (Setting.RewardItemID != "Item10" && Setting.RewardItemID != "Item11")
                {
                    if (Setting.Text_TI != "")
                    {
                        // TI is switched off, its text replaced, switched on again and TI_Active
                        // played. The same sequence recurs for messages throughout the phase
                        // handlers.
                        DdScene_MainGame.instance.Setting.TI.SetActive(false);
                        DdScene_MainGame.instance.Setting.TI_text.text = Setting.Text_TI;
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                    }
                }
                else if (Setting.RewardItemID == "Item10" || Setting.RewardItemID == "Item11")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    // UnlockItem grants only when State.Locked is false. On a locked object this
                    // branch just hides TI.
                    UnlockItem();
                    
                }

            }

            else if (DdScene_MainGame.instance._state == eCombinationState.Dragonfly_UnLock)
            {
                // This step needs Item14 held. Touching any object without it shows that object's
                // Text_TI.
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                DdInventorySlot item = DdInventorySlot.Selected;

                // The held item is recognised by the text of the slot's ItemName label, so that
                // label must show the item ID string for these comparisons to match. A null
                // selection counts as not holding the item.
                if (item == null || item.ItemName.text != "Item14")
                {
                    if (Setting.Text_TI != "")
                    {
                        DdScene_MainGame.instance.Setting.TI_text.text = Setting.Text_TI;
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                    }
                }

                else if (item != null && item.ItemName.text == "Item14")
                {
                    if (Setting.RewardItemID == "Item01" || Setting.RewardItemID == "Item02")
                    {
                        // UnlockItem runs first and clears this object's RewardItemID. The scan
                        // below therefore no longer matches it and hides the other member of the
                        // Item01/Item02 pair, along with any other object still holding either ID.
                        // This turns the two objects into mutually exclusive choices.
                        UnlockItem();
                        DdDungeonPageObject[] objects = Setting.DungeonPage.GetComponent<DdDungeonPage>()._pageObjects;
                        for (int i = 0; i < objects.Length; i++)
                        {
                            if (objects[i].GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item01"
                            || objects[i].GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item02")
                            {
                                objects[i].gameObject.SetActive(false);
                            }
                        }

                        Setting.Hint_Spider.SetActive(false);
                        // Resets the selected slot: its Target child returns to Cursor_Idle and is
                        // hidden, and its TrueShadow is disabled. The slot needs a child named
                        // Target with an Animator, plus a TrueShadow component. The same lines
                        // recur wherever an item is consumed.
                        DdInventorySlot.Selected.transform.Find("Target").GetComponent<Animator>().Play("Cursor_Idle");
                        DdInventorySlot.Selected.transform.Find("Target").gameObject.SetActive(false);
                        DdInventorySlot.Selected.gameObject.GetComponent<TrueShadow>().enabled =false;
                        MainGame.Setting.Inventory.RemoveItem("Item14");
                        // Advancing the shared state moves the next touch, on any object, into the
                        // Toad_Lock branch.
                        DdScene_MainGame.instance._state = eCombinationState.Toad_Lock;
                    }

                    else if (Setting.RewardItemID != "Item01" && Setting.RewardItemID != "Item02")
                    {
                        // Item14 held over an object other than Item01 or Item02 gets the fixed
                        // rejection message. The item stays selected and in the inventory.
                        DdScene_MainGame.instance.Setting.TI_text.text = "이건 아닌 것 같은데..";
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                    }
                }
            }

            else if (DdScene_MainGame.instance._state == eCombinationState.Toad_Lock)
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                DdInventorySlot item = DdInventorySlot.Selected;

                // Either Item01 or Item02 opens this step, whichever of the pair was taken in the
                // previous step.
                if (item == null || (item.ItemName.text != "Item01" && item.ItemName.text != "Item02"))
                {
                    if (Setting.Text_TI != "")
                    {
                        DdScene_MainGame.instance.Setting.TI_text.text = Setting.Text_TI;
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                    }
                }

                else if (item != null && (item.ItemName.text == "Item01" || item.ItemName.text == "Item02"))
                {
                    if (Setting.RewardItemID == "Item03" || Setting.RewardItemID == "Item04")
                    {
                        // Like the Item01/Item02 pair above, taking one of Item03/Item04 hides
                        // every object still holding either ID. The reward is read first, because
                        // UnlockItem clears it.
                        string reward = Setting.RewardItemID;
                        UnlockItem();
                        DdDungeonPageObject[] objects = Setting.DungeonPage.GetComponent<DdDungeonPage>()._pageObjects;
                        for (int i = 0; i < objects.Length; i++)
                        {
                            if (objects[i].GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item03"
                            || objects[i].GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item04")
                            {
                                objects[i].gameObject.SetActive(false);
                            }
                        }
                        // The side shown follows the reward taken: Item03 reveals the left smoke
                        // and block, Item04 the right.
                        if (reward == "Item03")
                        {
                            Setting.Smoke_turtle_left.SetActive(true);
                            Setting.Block_left.SetActive(true);
                        }
                        else if (reward == "Item04")
                        {
                            Setting.Smoke_turtle_right.SetActive(true);
                            Setting.Block_right.SetActive(true);
                        }
                        Setting.Hint_Turtle.SetActive(false);
                        Setting.Hint.GetComponent<Animator>().Play("Hint_Idle");
                        Setting.Hint.GetComponent<Button>().interactable = false;
                        DdInventorySlot.Selected.transform.Find("Target").GetComponent<Animator>().Play("Cursor_Idle");
                        DdInventorySlot.Selected.transform.Find("Target").gameObject.SetActive(false);
                        DdInventorySlot.Selected.gameObject.GetComponent<TrueShadow>().enabled = false;
                        // Removes whichever of Item01 or Item02 was used, looked up by its label
                        // text.
                        MainGame.Setting.Inventory.RemoveItem(item.ItemName.text);
                        DdScene_MainGame.instance._state = eCombinationState.Toad_Unlock;

                    }

                    else if (Setting.RewardItemID != "Item03" && Setting.RewardItemID != "Item04")
                    {
                        DdScene_MainGame.instance.Setting.TI_text.text = "이건 아닌 것 같은데..";
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                    }
                }

            }

            else if (DdScene_MainGame.instance._state == eCombinationState.Toad_Unlock)
            {

                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                // The Item15, Item16 and Item18 objects are taken by touch, and others show
                // Text_TI. UnlockItem here clears an Item18 object's ID, so the trailing Item18
                // check further down finds it empty and does not grant again.
                if (Setting.RewardItemID != "Item15" && Setting.RewardItemID != "Item16" && Setting.RewardItemID != "Item18"
                    && Setting.Text_TI != "")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    DdScene_MainGame.instance.Setting.TI_text.text = Setting.Text_TI;
                    DdScene_MainGame.instance.Setting.TI.SetActive(true);
                    DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                }

                if (Setting.RewardItemID == "Item15" || Setting.RewardItemID == "Item16" || Setting.RewardItemID == "Item18")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    UnlockItem();
              
                }
            }

            else if (DdScene_MainGame.instance._state == eCombinationState.Door_Open)
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);

                // Only the Item13 object reacts, and only while its MinigameType is still
                // Minigame2. After a win that becomes None, so further touches on it do nothing in
                // this state. The reward comes from the callback, after the win.
                if (Setting.RewardItemID == "Item13")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    if (Setting.MinigameType == eMinigameType.Minigame2) 
                    {
                        MainGame.StartMinigame(Setting.MinigameType, (succeed) =>
                        {
                            Debug.Log("[MiniGame]Result:" + succeed.ToString());
                            if (succeed == false) return;
                            //--
                            Setting.MinigameType = eMinigameType.None;
                            State.Locked = false;
                            UnlockItem();
                        });
                    }

                }

                else if (Setting.RewardItemID != "Item13" && Setting.Text_TI != "")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    DdScene_MainGame.instance.Setting.TI_text.text = Setting.Text_TI;
                    DdScene_MainGame.instance.Setting.TI.SetActive(true);
                    DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                }

            }

            else if (DdScene_MainGame.instance._state == eCombinationState.Door_QuizClear)
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);

                // The Item19 object opens its page, shows a fixed message and moves to Stage1_2
                // when OpenPageID is positive. It then hides or stays visible according to
                // UnlockDestroy, even with OpenPageID 0. It is not granted through UnlockItem, so
                // it keeps its ID. Other objects show Text_TI, except the Item13 object, which
                // shows nothing in this state.
                if (Setting.RewardItemID == "Item19")
                {

                    if (Setting.OpenPageID > 0)
                    {
                        MainGame.OpenDungeonPage(Setting.OpenPageID);
                        DdScene_MainGame.instance.Setting.TI_text.text = "우와! 새로운 곳에 도착! 보물상자를 눌러볼까요?";
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                        DdScene_MainGame.instance._state = eCombinationState.Stage1_2;
                    }
                    
                    //--
                    this.gameObject.SetActive(Setting.UnlockDestroy == false);
                }
                else if (Setting.RewardItemID != "Item13" && Setting.Text_TI != "")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    DdScene_MainGame.instance.Setting.TI_text.text = Setting.Text_TI;
                    DdScene_MainGame.instance.Setting.TI.SetActive(true);
                    DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                }
            }

            else if (DdScene_MainGame.instance._state == eCombinationState.BackStage1_1)
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                DdInventorySlot item = DdInventorySlot.Selected;

                // This step needs Item28 dropped on the Item30 object.
                if (item == null || item.ItemName.text != "Item28")
                {
                    if (Setting.Text_TI != "")
                    {
                        DdScene_MainGame.instance.Setting.TI_text.text = Setting.Text_TI;
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                    }
                }

                else if (item != null && item.ItemName.text == "Item28")
                {
                    if (Setting.RewardItemID == "Item30")
                    {
                        // The first object holding Item30 is hidden. The second scan then reveals
                        // the first object holding Item31, which the trailing check at the end of
                        // this method hands out; that check also sets _state to SignActive_1_1.
                        // This branch itself leaves _state unchanged.
                        DdDungeonPageObject[] objects = Setting.DungeonPage.GetComponent<DdDungeonPage>()._pageObjects;
                        for (int i = 0; i < objects.Length; i++)
                        {
                            if (objects[i].GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item30")
                            {
                                objects[i].gameObject.SetActive(false);
                                break;
                            }
                        }
                        Setting.Smoke_Rock.SetActive(true);
                        Setting.Hint_Rock.SetActive(false);

                        for (int i = 0; i < objects.Length; i++)
                        {
                            if (objects[i].GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item31")
                            {
                                objects[i].gameObject.SetActive(true);
                                break;
                            }
                        }
                        Setting.Hint.GetComponent<Animator>().Play("Hint_Idle");
                        Setting.Hint.GetComponent<Button>().interactable = false;
                        // The hint is disabled and greyed here. The Item31 grant in the trailing
                        // check turns it back on.
                        Setting.Hint.GetComponent<DdWindow_Hint>().Image.GetComponent<Image>().color = Color.gray;
                        
                        DdInventorySlot.Selected.transform.Find("Target").GetComponent<Animator>().Play("Cursor_Idle");
                        DdInventorySlot.Selected.transform.Find("Target").gameObject.SetActive(false);
                        DdInventorySlot.Selected.gameObject.GetComponent<TrueShadow>().enabled = false;
                        MainGame.Setting.Inventory.RemoveItem("Item28");

                    }

                    else if (Setting.RewardItemID != "Item30")
                    {
                        DdScene_MainGame.instance.Setting.TI_text.text = "이건 아닌 것 같은데..";
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                    }
                }
            }

            else if (DdScene_MainGame.instance._state == eCombinationState.SignActive_1_1)
            {

                // The Item32 sign is taken by touch alone. It stops its animation and shadow, and
                // with a positive OpenPageID it opens its page, shows a fixed message, moves to
                // BackStage1_2 and re-enables the hint. With OpenPageID 0 only the animation and
                // shadow change, and _state stays.
                if (Setting.RewardItemID != "Item32")
                {
                    if (Setting.Text_TI != "")
                    {
                        DdScene_MainGame.instance.Setting.TI.SetActive(false);
                        DdScene_MainGame.instance.Setting.TI_text.text = Setting.Text_TI;
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                    }
                }
                else if (Setting.RewardItemID == "Item32")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    this.gameObject.GetComponent<Animator>().Play("Sign_Idle");
                    this.gameObject.GetComponent<TrueShadow>().enabled=false;

                    if (Setting.OpenPageID > 0)
                    {
                        MainGame.OpenDungeonPage(Setting.OpenPageID);
                        DdScene_MainGame.instance.Setting.TI_text.text = "열쇠를 이용해서 무엇을 할 수 있을까요?";
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                        DdScene_MainGame.instance._state = eCombinationState.BackStage1_2;
                        Setting.Hint.GetComponent<Animator>().Play("Hint_Active");
                        Setting.Hint.GetComponent<Button>().interactable = true;
                        Setting.Hint.GetComponent<DdWindow_Hint>().Image.GetComponent<Image>().color = Color.white;
                    }
                }
            }

            // Runs in every state. For Item31 it also re-enables the hint and switches to
            // SignActive_1_1 before the grant, because the BackStage1_1 step that reveals this
            // object does not change the state.
            if (Setting.RewardItemID == "Item18" || Setting.RewardItemID == "Item31")
            {
                if (Setting.RewardItemID == "Item31")
                {
                    Setting.Hint.GetComponent<Animator>().Play("Hint_Active");
                    Setting.Hint.GetComponent<Button>().interactable = true;
                    Setting.Hint.GetComponent<DdWindow_Hint>().Image.GetComponent<Image>().color = Color.white;
                    DdScene_MainGame.instance._state = eCombinationState.SignActive_1_1;
                }
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                UnlockItem();
            }

            // Second state-independent check. Item15 or Item16 dropped on the Item13 object raises
            // Door_up, Item18 raises Door_down, and the used item is removed. TI is hidden
            // whenever one of these three items is held, over any object, which also clears a
            // message the state branch just showed.
            DdInventorySlot item2 = DdInventorySlot.Selected;
            if (item2 != null)
            {
                if (item2.ItemName.text == "Item15" || item2.ItemName.text == "Item16" || item2.ItemName.text == "Item18")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    if (Setting.RewardItemID == "Item13")
                    {
                        if (item2.ItemName.text== "Item15" || item2.ItemName.text == "Item16")
                        {
                            Setting.Door_up.SetActive(true);
                            Setting.Door_up.GetComponent<Animator>().Play("Block_Active");
                            MainGame.Setting.Inventory.RemoveItem(item2.ItemName.text);
                        }
                        else if (item2.ItemName.text == "Item18")
                        {
                            Setting.Door_down.SetActive(true);
                            Setting.Door_down.GetComponent<Animator>().Play("Block_Active");
                            MainGame.Setting.Inventory.RemoveItem(item2.ItemName.text);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Stage 1, page 2 script, built like OnTouch_test: one branch per _state, then a
        /// state-independent check for the two final door blocks once _state has reached
        /// CrackedWall or later.
        /// </summary>
        public virtual void Onclick_Phase1_2()
        {
            Debug.Log("[OnTouch]" + this.name);
            JSoundManager.Instance.PlayEffectSync("Drop", 1f, 0);
        
            if (DdScene_MainGame.instance._state == eCombinationState.Stage1_2)
            {
                if (Setting.RewardItemID != "Item24")
                {
                    if (Setting.Text_TI != "")
                    {
                        DdScene_MainGame.instance.Setting.TI.SetActive(false);
                        DdScene_MainGame.instance.Setting.TI_text.text = Setting.Text_TI;
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                    }
                }
                else if (Setting.RewardItemID == "Item24")
                {
                    // Quiz 2 opens and also hides this object inside OnTouch_Quiz. _state is not
                    // changed here.
                    OnTouch_Quiz(2);
                }
            }
            else if (DdScene_MainGame.instance._state == eCombinationState.Boxright_Unlock)
            {
                if (Setting.RewardItemID != "Item28")
                {
                    if (Setting.Text_TI != "")
                    {
                        DdScene_MainGame.instance.Setting.TI.SetActive(false);
                        DdScene_MainGame.instance.Setting.TI_text.text = Setting.Text_TI;
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                    }
                }
                else if (Setting.RewardItemID == "Item28")
                {
                    // The Item28 object is granted, the hint is turned back on, and the flow
                    // switches to SignActive_1_2.
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    UnlockItem();
                    Setting.Hint.GetComponent<Animator>().Play("Hint_Active");
                    Setting.Hint.GetComponent<Button>().interactable = true;
                    DdScene_MainGame.instance._state = eCombinationState.SignActive_1_2;
                }
            }

            else if (DdScene_MainGame.instance._state == eCombinationState.SignActive_1_2)
            {
                if (Setting.RewardItemID != "Item29")
                {
                    if (Setting.Text_TI != "")
                    {
                        DdScene_MainGame.instance.Setting.TI.SetActive(false);
                        DdScene_MainGame.instance.Setting.TI_text.text = Setting.Text_TI;
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                    }
                }
                else if (Setting.RewardItemID == "Item29")
                {
                    // The Item29 sign stops its animation and shadow and shows the phase-1 end
                    // popup. OpenPageID only acts as a switch here, and the page itself is not
                    // opened.
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    this.gameObject.GetComponent<Animator>().Play("Sign_Idle");
                    this.gameObject.GetComponent<TrueShadow>().enabled = false;
                    if (Setting.OpenPageID > 0)
                    {
                        Setting.Popup_final_phase1.SetActive(true);
                    }
                }
            }

            else if (DdScene_MainGame.instance._state == eCombinationState.BackStage1_2)
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                DdInventorySlot item = DdInventorySlot.Selected;

                if (item == null || item.ItemName.text != "Item31")
                {
                    if (Setting.Text_TI != "")
                    {
                        DdScene_MainGame.instance.Setting.TI_text.text = Setting.Text_TI;
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                    }
                }

                else if (item != null && item.ItemName.text == "Item31")
                {
                    // Item31 dropped on the Item20 box consumes the item, disables the hint and
                    // opens quiz 3, which also hides the box.
                    if (Setting.RewardItemID == "Item20")
                    {
                        Setting.Hint_Box.SetActive(false);
                        
                        Setting.Hint.GetComponent<Animator>().Play("Hint_Idle");
                        Setting.Hint.GetComponent<Button>().interactable = false;
                        Setting.Hint.GetComponent<DdWindow_Hint>().Image.GetComponent<Image>().color = Color.gray;
                        
                        DdInventorySlot.Selected.transform.Find("Target").GetComponent<Animator>().Play("Cursor_Idle");
                        DdInventorySlot.Selected.transform.Find("Target").gameObject.SetActive(false);
                        DdInventorySlot.Selected.gameObject.GetComponent<TrueShadow>().enabled = false;
                        MainGame.Setting.Inventory.RemoveItem("Item31");
                        
                        OnTouch_Quiz(3);

                    }

                    else if (Setting.RewardItemID != "Item20")
                    {
                        DdScene_MainGame.instance.Setting.TI_text.text = "이건 아닌 것 같은데..";
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                    }
                }

                // This runs after the item branch above. In this state, touching the Item33 object
                // therefore grants it and switches to Redstone, whatever is held.
                if (Setting.RewardItemID == "Item33")
                {
                    Setting.Hint.GetComponent<Animator>().Play("Hint_Active");
                    Setting.Hint.GetComponent<Button>().interactable = true;
                    Setting.Hint.GetComponent<DdWindow_Hint>().Image.GetComponent<Image>().color = Color.white;
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    UnlockItem();
                    DdScene_MainGame.instance._state = eCombinationState.Redstone;

                }
            }

            else if (DdScene_MainGame.instance._state == eCombinationState.Redstone)
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                DdInventorySlot item = DdInventorySlot.Selected;

                if (item == null || item.ItemName.text != "Item33")
                {
                    if (Setting.Text_TI != "")
                    {
                        DdScene_MainGame.instance.Setting.TI_text.text = Setting.Text_TI;
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                    }
                }

                else if (item != null && item.ItemName.text == "Item33")
                {
                    // Item33 dropped on either the Item26 or the Item27 object activates
                    // Door_middle on every object carrying those IDs, not only this one, and plays
                    // Stone_Active on each. The item is consumed, but _state is not advanced here.
                    if (Setting.RewardItemID == "Item26" || Setting.RewardItemID == "Item27")
                    {
                        Setting.Hint_Door.SetActive(false);
                        
                        DdInventorySlot.Selected.transform.Find("Target").GetComponent<Animator>().Play("Cursor_Idle");
                        DdInventorySlot.Selected.transform.Find("Target").gameObject.SetActive(false);
                        DdInventorySlot.Selected.gameObject.GetComponent<TrueShadow>().enabled = false;

                        DdDungeonPageObject[] objects = Setting.DungeonPage.GetComponent<DdDungeonPage>()._pageObjects;
                        for (int i = 0; i < objects.Length; i++)
                        {
                            if (objects[i].GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item26"
                            || objects[i].GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item27")
                            {
                                objects[i].Setting.Door_middle.SetActive(true);
                                objects[i].Setting.Door_middle.GetComponent<Animator>().Play("Stone_Active");
                            }
                        }

                        Setting.Hint.GetComponent<Animator>().Play("Hint_Idle");
                        Setting.Hint.GetComponent<Button>().interactable = false;
                        Setting.Hint.GetComponent<DdWindow_Hint>().Image.GetComponent<Image>().color = Color.gray;
                        MainGame.Setting.Inventory.RemoveItem(item.ItemName.text);
                    }
                    else if (Setting.RewardItemID != "Item26" && Setting.RewardItemID != "Item27")
                    {
                        DdScene_MainGame.instance.Setting.TI_text.text = "이건 아닌 것 같은데..";
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                    }
                }
            }

            else if (DdScene_MainGame.instance._state == eCombinationState.Door1_2_Open)
            {
                if (Setting.RewardItemID != "Item34")
                {
                    if (Setting.Text_TI != "")
                    {
                        DdScene_MainGame.instance.Setting.TI.SetActive(false);
                        DdScene_MainGame.instance.Setting.TI_text.text = Setting.Text_TI;
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                    }
                }
                else if (Setting.RewardItemID == "Item34")
                {
                    // The Item34 sign is never granted, so it keeps its ID, and the scan below
                    // hides it together with every other Item34 object. The scan and the move to
                    // Stage1_3 happen only when OpenPageID is positive.
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    this.gameObject.GetComponent<Animator>().Play("Sign_Idle");
                    if (Setting.OpenPageID > 0)
                    {
                        MainGame.OpenDungeonPage(Setting.OpenPageID);
                        DdScene_MainGame.instance.Setting.TI_text.text = "여기까지 오다니 대단한걸? 조금만 더 힘내봐!";
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                        DdDungeonPageObject[] objects = Setting.DungeonPage.GetComponent<DdDungeonPage>()._pageObjects;
                        for (int i = 0; i < objects.Length; i++)
                        {
                            if (objects[i].GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item34")
                            {
                                objects[i].gameObject.SetActive(false);
                               
                            }
                        }
                        DdScene_MainGame.instance._state = eCombinationState.Stage1_3;
                    }
                }
            }

            else if (DdScene_MainGame.instance._state == eCombinationState.BackStage1_2_2)
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                DdInventorySlot item = DdInventorySlot.Selected;

                if (item == null || (item.ItemName.text != "Item41" && item.ItemName.text != "Item45"))
                {
                    if (Setting.Text_TI != "")
                    {
                        DdScene_MainGame.instance.Setting.TI_text.text = Setting.Text_TI;
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                    }
                }

                else if (item != null && (item.ItemName.text == "Item41" || item.ItemName.text == "Item45"))
                {
                    // Each stone needs a specific item. Item41 opens the Item22 stone with quiz 6,
                    // and Item45 opens the Item21 stone with quiz 7. The wrong one of these two
                    // items on one of the three stones gets a fixed hint message. The held item is
                    // not removed from the inventory here.
                    if (item.ItemName.text == "Item41")
                    {
                        if (Setting.RewardItemID == "Item21" || Setting.RewardItemID == "Item22" || Setting.RewardItemID == "Item23")
                        {
                            if (Setting.RewardItemID == "Item22")
                            {
                                Setting.Hint_Stone[1].SetActive(false);
             
                                DdInventorySlot.Selected.transform.Find("Target").GetComponent<Animator>().Play("Cursor_Idle");
                                DdInventorySlot.Selected.transform.Find("Target").gameObject.SetActive(false);
                                DdInventorySlot.Selected.gameObject.GetComponent<TrueShadow>().enabled = false;
                                OnTouch_Quiz(6);
                            }
                            else
                            {
                                DdScene_MainGame.instance.Setting.TI_text.text = "화관말고 다른게 필요할 것 같아요";
                                DdScene_MainGame.instance.Setting.TI.SetActive(true);
                                DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                            }
                        }
                    }

                    else if (item.ItemName.text == "Item45")
                    {
                        if (Setting.RewardItemID == "Item21" || Setting.RewardItemID == "Item22" || Setting.RewardItemID == "Item23")
                        {
                            if (Setting.RewardItemID == "Item21")
                            {
                                Setting.Hint_Stone[0].SetActive(false);
                              
                                DdInventorySlot.Selected.transform.Find("Target").GetComponent<Animator>().Play("Cursor_Idle");
                                DdInventorySlot.Selected.transform.Find("Target").gameObject.SetActive(false);
                                DdInventorySlot.Selected.gameObject.GetComponent<TrueShadow>().enabled = false;
                                OnTouch_Quiz(7);
                            }
                            else
                            {
                                DdScene_MainGame.instance.Setting.TI_text.text = "왕관말고 다른게 필요할 것 같아요";
                                DdScene_MainGame.instance.Setting.TI.SetActive(true);
                                DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                            }
                        }
                    }

                    else if (Setting.RewardItemID != "Item21" && Setting.RewardItemID != "Item22" && Setting.RewardItemID != "Item23")
                    {
                        DdScene_MainGame.instance.Setting.TI_text.text = "이건 아닌 것 같은데..";
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                    }
                }

                
               
                // The Item47 and Item48 objects are handed out by touch in this state.
                if (Setting.RewardItemID == "Item47" || Setting.RewardItemID == "Item48")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    UnlockItem();
                   
                }
                
            }
         

            else if (DdScene_MainGame.instance._state == eCombinationState.BackStage1_2_2_RightStone)
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                DdInventorySlot item = DdInventorySlot.Selected;

                if (item == null || item.ItemName.text != "Item47")
                {
                    if (Setting.Text_TI != "")
                    {
                        DdScene_MainGame.instance.Setting.TI_text.text = Setting.Text_TI;
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                    }
                }

                else if (item != null && item.ItemName.text == "Item47" && Setting.RewardItemID == "Item23")
                {
                    Setting.Hint_Stone[2].SetActive(false);
                
                    DdInventorySlot.Selected.transform.Find("Target").GetComponent<Animator>().Play("Cursor_Idle");
                    DdInventorySlot.Selected.transform.Find("Target").gameObject.SetActive(false);
                    DdInventorySlot.Selected.gameObject.GetComponent<TrueShadow>().enabled = false;
                    OnTouch_Quiz(8);
                }
                if (Setting.RewardItemID == "Item49")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    UnlockItem();
                   
                }
            }

            // This compares the enum's underlying values, so it covers CrackedWall and every
            // member declared after it. Reordering eCombinationState changes which states reach
            // this check.
            if (DdScene_MainGame.instance._state >= eCombinationState.CrackedWall)
            {
                DdInventorySlot item3 = DdInventorySlot.Selected;
                if (item3 != null)
                {
                    if (item3.ItemName.text == "Item48" || item3.ItemName.text == "Item49")
                    {

                        if (item3.ItemName.text == "Item48")
                        {
                            // The two blocks form a matched pair: Item48 fits the Item50 door and
                            // Item49 fits the Item51 door. The swapped combination shows a fixed
                            // message and keeps the item. A fitting block plays FinalDoor_Active
                            // on this door and is removed. GoFinal, below, decides when both doors
                            // are done.
                            if (Setting.RewardItemID == "Item50")
                            {
                                this.gameObject.GetComponent<Animator>().Play("FinalDoor_Active");
                                MainGame.Setting.Inventory.RemoveItem("Item48");
                            }
                            else if (Setting.RewardItemID == "Item51")
                            {
                                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                                DdScene_MainGame.instance.Setting.TI_text.text = "블록의 모양이 올바르지 않은 것 같아요.";
                                DdScene_MainGame.instance.Setting.TI.SetActive(true);
                                DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                            }

                        }
                        else if (item3.ItemName.text == "Item49")
                        {
                            if (Setting.RewardItemID == "Item50")
                            {
                                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                                DdScene_MainGame.instance.Setting.TI_text.text = "블록의 모양이 올바르지 않은 것 같아요.";
                                DdScene_MainGame.instance.Setting.TI.SetActive(true);
                                DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                            }
                            else if (Setting.RewardItemID == "Item51")
                            {
                                this.gameObject.GetComponent<Animator>().Play("FinalDoor_Active");
                                MainGame.Setting.Inventory.RemoveItem("Item49");
                            }
                        }
                    }
                }
            }
        }
   
        /// <summary>
        /// Stage 1, page 3 script. Its _state branches cover the Item41 pickup, the Item36
        /// minigame, the puzzle-clear reward and the final Item46 object. Three checks then run in
        /// any state.
        /// </summary>
        public virtual void Onclick_Phase1_3()
        {
            Debug.Log("[OnTouch]" + this.name);
            JSoundManager.Instance.PlayEffectSync("Drop", 1f, 0);
            if (DdScene_MainGame.instance._state == eCombinationState.Stage1_3)
            {
                if (Setting.RewardItemID != "Item41")
                {
                    if (Setting.Text_TI != "")
                    {
                        DdScene_MainGame.instance.Setting.TI.SetActive(false);
                        DdScene_MainGame.instance.Setting.TI_text.text = Setting.Text_TI;
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                    }
                }
                else if (Setting.RewardItemID == "Item41")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    UnlockItem();
                    // Taking Item41 moves to Stage1_3_myobi. There, holding Item41 over any object
                    // only gets the rejection message; the item is used later in the
                    // BackStage1_2_2 branch of Onclick_Phase1_2.
                    DdScene_MainGame.instance._state = eCombinationState.Stage1_3_myobi;
                }
            }

            else if (DdScene_MainGame.instance._state == eCombinationState.Stage1_3_myobi)
            {
                DdInventorySlot item = DdInventorySlot.Selected;

                if (item == null || item.ItemName.text != "Item41")
                {
                    if (Setting.Text_TI != "")
                    {
                        DdScene_MainGame.instance.Setting.TI.SetActive(false);
                        DdScene_MainGame.instance.Setting.TI_text.text = Setting.Text_TI;
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                    }
                }

                else if (item != null && item.ItemName.text == "Item41")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    DdScene_MainGame.instance.Setting.TI_text.text = "이건 아닌 것 같은데..";
                    DdScene_MainGame.instance.Setting.TI.SetActive(true);
                    DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                }

                if (Setting.RewardItemID == "Item36")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    // The minigame is started, and straight away, not in the callback, every page
                    // object with a Button is made non-interactable. Nothing in this method turns
                    // those buttons back on.
                    if (Setting.MinigameType == eMinigameType.Minigame5)
                    {
                        MainGame.StartMinigame(Setting.MinigameType, (succeed) =>
                        {
                            Debug.Log("[MiniGame]Result:" + succeed.ToString());
                            if (succeed == false) return;
                            //--
                            Setting.MinigameType = eMinigameType.None;
                            State.Locked = false;
                            UnlockItem();
                        });
                        DdDungeonPageObject[] objects = Setting.DungeonPage.GetComponent<DdDungeonPage>()._pageObjects;
                        for (int i = 0; i < objects.Length; i++)
                        {
                            if (objects[i].GetComponent<Button>())
                            {
                                objects[i].GetComponent<Button>().interactable = false;
                            }
                        }
                    }
                }


            }

            else if (DdScene_MainGame.instance._state == eCombinationState.Stage1_3_puzzle_clear)
            {
                if (Setting.RewardItemID != "Item43")
                {
                    if (Setting.Text_TI != "")
                    {
                        DdScene_MainGame.instance.Setting.TI.SetActive(false);
                        DdScene_MainGame.instance.Setting.TI_text.text = Setting.Text_TI;
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                    }
                }
                else if (Setting.RewardItemID == "Item43")
                {
                    // Touching the Item43 object in Stage1_3_puzzle_clear grants it. Other objects
                    // show their Text_TI.
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    UnlockItem();
                }
            }

            else if (DdScene_MainGame.instance._state == eCombinationState.SignActive_1_3)
            {
                if (Setting.RewardItemID != "Item46")
                {
                    if (Setting.Text_TI != "")
                    {
                        DdScene_MainGame.instance.Setting.TI.SetActive(false);
                        DdScene_MainGame.instance.Setting.TI_text.text = Setting.Text_TI;
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                    }
                }
                else if (Setting.RewardItemID == "Item46")
                {
                    // The Item46 object plays 1_3Back_Idle and shows the phase-2 end popup, with
                    // no OpenPageID check.
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    this.gameObject.GetComponent<Animator>().Play("1_3Back_Idle");
                    Setting.Popup_final_phase2.SetActive(true);
                }
            }
            // These run in every state. The Item38 and Item39 objects open quizzes 4 and 5
            // whenever touched, and the Item44 object is granted. Quiz 4 does not hide its object,
            // so it can be touched again; when isCorrect is true it shows its reward panel
            // instead.
            if (Setting.RewardItemID == "Item38")
            {
                OnTouch_Quiz(4);

            }
            if (Setting.RewardItemID == "Item39")
            {
                OnTouch_Quiz(5);
            }
            if (Setting.RewardItemID == "Item44")
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                UnlockItem();
            }
        }


        /// <summary>
        /// Stage 2 script. Unlike the stage 1 handlers, it reads the selected slot once at the top
        /// and also uses it in the trailing coloured-stone checks.
        /// </summary>
        public virtual void Onclick_Phase2_1()
        {
            Debug.Log("[OnTouch]" + this.name);
            JSoundManager.Instance.PlayEffectSync("Drop", 1f, 0);
            DdInventorySlot item = DdInventorySlot.Selected;
            if (DdScene_MainGame.instance._state == eCombinationState.Stage2_1)
            {
                // In Stage2_1, Item53 is granted by touch and the Item61 object opens quiz 9.
                if (Setting.RewardItemID != "Item53" && Setting.RewardItemID != "Item61")
                {
                    if (Setting.Text_TI != "")
                    {
                        DdScene_MainGame.instance.Setting.TI.SetActive(false);
                        DdScene_MainGame.instance.Setting.TI_text.text = Setting.Text_TI;
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                    }
                }
                else if (Setting.RewardItemID == "Item53")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    UnlockItem();
                }
                else if (Setting.RewardItemID == "Item61")
                {
                    OnTouch_Quiz(9);
                }

                // Grants Item71 and Item54 in Stage2_1. UnlockItem clears the ID, so the Item71
                // check at the end of the method finds it empty and does not fire again.
                if (Setting.RewardItemID == "Item71" || Setting.RewardItemID == "Item54")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    UnlockItem();
                }
                
            }
            else if (DdScene_MainGame.instance._state == eCombinationState.Stage2_1_Fish)
            {
                // With nothing selected, or with an item other than Item74, the touched object
                // shows its Text_TI.
                if (item == null || item.ItemName.text != "Item74")
                {
                    if (Setting.Text_TI != "")
                    {
                        DdScene_MainGame.instance.Setting.TI.SetActive(false);
                        DdScene_MainGame.instance.Setting.TI_text.text = Setting.Text_TI;
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                    }
                }

                else if (item != null && item.ItemName.text == "Item74" && Setting.RewardItemID != "Item58")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    DdScene_MainGame.instance.Setting.TI_text.text = "이건 아닌 것 같은데..";
                    DdScene_MainGame.instance.Setting.TI.SetActive(true);
                    DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                }

                if (item != null && Setting.RewardItemID == "Item58" && item.ItemName.text == "Item74")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    // Page1 is looked up by name under StageRoot's first child rather than through
                    // DungeonPage, so the revealed Item73 object need not be on this object's
                    // page.
                    DdDungeonPageObject[] objects = Setting.StageRoot.transform.GetChild(0).Find("Page1").GetComponent<DdDungeonPage>()._pageObjects;
                    for (int i = 0; i < objects.Length; i++)
                    {
                        if (objects[i].GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item73")
                        {
                            objects[i].gameObject.SetActive(true);
                            break;
                        }
                    }
                    Setting.Smoke_Fish.SetActive(true);
                    Setting.Hint_Fish.SetActive(false);
                    Setting.Hint.GetComponent<Animator>().Play("Hint_Idle");
                    Setting.Hint.GetComponent<Button>().interactable = false;
                    Setting.Hint.GetComponent<DdWindow_Hint>().Image.GetComponent<Image>().color = Color.gray;
                    DdInventorySlot.Selected.transform.Find("Target").GetComponent<Animator>().Play("Cursor_Idle");
                    DdInventorySlot.Selected.transform.Find("Target").gameObject.SetActive(false);
                    DdInventorySlot.Selected.gameObject.GetComponent<TrueShadow>().enabled = false;
                    MainGame.Setting.Inventory.RemoveItem("Item74");
                    // The Item58 object is hidden directly rather than through UnlockItem, so it
                    // is never granted and keeps its ID.
                    this.gameObject.SetActive(false);
                }
                // The revealed Item73 object hands itself out and moves to Stage2_1_Bird. The
                // trailing Item73 check then finds the ID already cleared.
                if(Setting.RewardItemID == "Item73")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    DdScene_MainGame.instance._state = eCombinationState.Stage2_1_Bird;
                    UnlockItem();
                }
            }

            else if (DdScene_MainGame.instance._state == eCombinationState.Stage2_1_Bird)
            {
                if (Setting.RewardItemID != "Item57")
                {
                    if (Setting.Text_TI != "")
                    {
                        DdScene_MainGame.instance.Setting.TI.SetActive(false);
                        DdScene_MainGame.instance.Setting.TI_text.text = Setting.Text_TI;
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                    }
                }
                else if (Setting.RewardItemID == "Item57")
                {
                    // The Item57 object opens quiz 10. _state is not changed here.
                    OnTouch_Quiz(10);
                }
            }

            else if (DdScene_MainGame.instance._state == eCombinationState.Stage2_1_Knife)
            {
                if (Setting.RewardItemID != "Item59" && Setting.RewardItemID != "Item75")
                {
                    if (Setting.Text_TI != "")
                    {
                        DdScene_MainGame.instance.Setting.TI.SetActive(false);
                        DdScene_MainGame.instance.Setting.TI_text.text = Setting.Text_TI;
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                    }
                }
                else if (Setting.RewardItemID == "Item59" || Setting.RewardItemID == "Item75")
                {
                    // In Stage2_1_Knife, the Item59 and Item75 objects are granted by touch.
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    UnlockItem();
                }
                
            }
            else if (DdScene_MainGame.instance._state == eCombinationState.Stage2_1_Tree)
            {
                // A Text_TI message appears only when some item other than Item76 is held. With
                // nothing selected the touch shows nothing.
                if (item != null && item.ItemName.text != "Item76")
                {
                    if(Setting.Text_TI != "")
                    {
                        DdScene_MainGame.instance.Setting.TI.SetActive(false);
                        DdScene_MainGame.instance.Setting.TI_text.text = Setting.Text_TI;
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                    }
                }

                else if (item != null && item.ItemName.text == "Item76" && Setting.RewardItemID != "Item77")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    DdScene_MainGame.instance.Setting.TI_text.text = "이건 아닌 것 같은데..";
                    DdScene_MainGame.instance.Setting.TI.SetActive(true);
                    DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                }
                if (item != null && Setting.RewardItemID == "Item77" && item.ItemName.text == "Item76")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    DdDungeonPageObject[] objects = Setting.StageRoot.transform.GetChild(0).Find("Page1").GetComponent<DdDungeonPage>()._pageObjects;
                    // Item76 must be dropped five times. With the default number of 0, drops made
                    // while number is 0, 1, 2 and 3 only play 2_1Tree_Active on the parent and
                    // count up. The fifth drop, at number 4, reveals the Item78 sign, disables the
                    // hint, consumes Item76 and hides this object. The item stays in the inventory
                    // through the first four drops.
                    if(Setting.number <= 3)
                    {
                        this.transform.parent.GetComponent<Animator>().Play("2_1Tree_Active");
                        Setting.number++;

                    }
                   else {
                    
                    for (int i = 0; i < objects.Length; i++)
                    {
                        if (objects[i].GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item78")
                        {
                            Setting.Smoke_Tree.SetActive(true);
                            objects[i].gameObject.SetActive(true);
                            objects[i].GetComponent<Animator>().Play("Sign_Active");
                            break;
                        }
                    }
                    
                    Setting.Hint_Tree.SetActive(false);
                    Setting.Hint.GetComponent<Animator>().Play("Hint_Idle");
                    Setting.Hint.GetComponent<Button>().interactable = false;
                    Setting.Hint.GetComponent<DdWindow_Hint>().Image.GetComponent<Image>().color = Color.gray;
                    DdInventorySlot.Selected.transform.Find("Target").GetComponent<Animator>().Play("Cursor_Idle");
                    DdInventorySlot.Selected.transform.Find("Target").gameObject.SetActive(false);
                    DdInventorySlot.Selected.gameObject.GetComponent<TrueShadow>().enabled = false;
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    DdScene_MainGame.instance.Setting.TI_text.text = "이제 다음 단계로 넘어갈 수 있어요 !";
                    MainGame.Setting.Inventory.RemoveItem("Item76");
                    this.gameObject.SetActive(false);
                    
                   }
                }
                
                // The Item78 sign stops its animation and shows the phase-3 end popup when
                // OpenPageID is positive. The page itself is not opened.
                if(Setting.RewardItemID == "Item78")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    this.gameObject.GetComponent<Animator>().Play("Sign_Idle");
                    if (Setting.OpenPageID > 0)
                    {
                        Setting.Popup_final_phase3.SetActive(true);
                        Debug.Log("끝");
                    }
                }
            }
   
            // Repeats the any-state quiz 4, quiz 5 and Item44 checks of Onclick_Phase1_3.
            if (Setting.RewardItemID == "Item38")
            {
                OnTouch_Quiz(4);

            }
            if (Setting.RewardItemID == "Item39")
            {
                OnTouch_Quiz(5);
            }
            if (Setting.RewardItemID == "Item44")
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                UnlockItem();
            }

            // The Item71, Item72 and Item73 objects are granted in any state. Those three items
            // are then dropped on the Item60 object below.
            if (Setting.RewardItemID == "Item71" || Setting.RewardItemID == "Item72" || Setting.RewardItemID == "Item73")
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                UnlockItem();
            }

            // Each coloured item recolours its whole group of stones and is removed. The three can
            // be used in any order, and this check leaves the slot's Target and shadow as they
            // are.
            if (item != null && item.ItemName.text == "Item71" && Setting.RewardItemID == "Item60")
            {
                foreach (GameObject obj in Setting.Reds)
                {
                    obj.GetComponent<Animator>().Play("2_1Stone_Red");
                }
                MainGame.Setting.Inventory.RemoveItem("Item71");
            }
            if (item != null && item.ItemName.text == "Item72" && Setting.RewardItemID == "Item60")
            {
                foreach (GameObject obj in Setting.Blues)
                {
                    obj.GetComponent<Animator>().Play("2_1Stone_Blue");
                }
                MainGame.Setting.Inventory.RemoveItem("Item72");
            }
            if (item != null && item.ItemName.text == "Item73" && Setting.RewardItemID == "Item60")
            {
                foreach (GameObject obj in Setting.Yellows)
                {
                    obj.GetComponent<Animator>().Play("2_1Stone_Yellow");
                }
                MainGame.Setting.Inventory.RemoveItem("Item73");
            }
        }

        /// <summary>
        /// Stage 5 script. _state runs through Stage5 (Item62 on the Item84 tree reveals Item85),
        /// then Stage5_Monkey (Item85 on the Item66 object), Stage5_QuizTime (quizzes 11 and 12),
        /// Stage5_HitTree (five Item65 drops) and Stage5_Key (Item82 on Item81 opens quiz 13). The
        /// jewel checks at the end run in any state.
        /// </summary>
        public virtual void OnClick_Phase5()
        {
            Debug.Log("[OnTouch]" + this.name);
            JSoundManager.Instance.PlayEffectSync("Drop", 1f, 0);
            DdInventorySlot item = DdInventorySlot.Selected;
            if (DdScene_MainGame.instance._state == eCombinationState.Stage5)
            {
                // Every object other than Item62, including the Item84 tree, shows its Text_TI
                // first. A matching drop on the tree then hides that message again.
                if (Setting.RewardItemID != "Item62")
				{
                    if (Setting.Text_TI != "")
                    {
                        DdScene_MainGame.instance.Setting.TI.SetActive(false);
                        DdScene_MainGame.instance.Setting.TI_text.text = Setting.Text_TI;
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                    }
				}
                if (Setting.RewardItemID == "Item62")
				{
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    UnlockItem();
				}
                // The Item85 object is granted here and moves the flow to Stage5_Monkey. That
                // object is revealed by the Item62 drop on the Item84 tree below.
                if (Setting.RewardItemID == "Item85")
				{
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    UnlockItem();
                    DdScene_MainGame.instance._state = eCombinationState.Stage5_Monkey;
				}

                if (item != null && item.ItemName.text == "Item62" && Setting.RewardItemID == "Item84")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    this.gameObject.SetActive(false);
                    MainGame.Setting.Inventory.RemoveItem("Item62");
                    Setting.Smoke_Tree.SetActive(true);
                  

                    DdDungeonPageObject[] objects = Setting.StageRoot.transform.GetChild(0).Find("Page1").GetComponent<DdDungeonPage>()._pageObjects;
                    for (int i = 0; i < objects.Length; i++)
                    {
                        if (objects[i].GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item85")
                        {
                            objects[i].gameObject.SetActive(true);
                            break;
                        }
                    }
                }
            }

            else if (DdScene_MainGame.instance._state == eCombinationState.Stage5_Monkey)
            {
                if (item != null && item.ItemName.text == "Item85" && Setting.RewardItemID == "Item66")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    // The object is hidden before UnlockItem runs. If State.Locked is false,
                    // UnlockItem then sets it active again unless UnlockDestroy is true, so the
                    // final visibility follows UnlockDestroy.
                    this.gameObject.SetActive(false);
                    MainGame.Setting.Inventory.RemoveItem("Item85");
                    Setting.Smoke_Monkey.SetActive(true);
                    UnlockItem();
                    DdScene_MainGame.instance._state = eCombinationState.Stage5_QuizTime;

                }
            }

            else if (DdScene_MainGame.instance._state == eCombinationState.Stage5_QuizTime)
            {
                // Item79 and Item80 objects open quizzes 11 and 12, and any other object with a
                // Text_TI shows it.
                if(Setting.RewardItemID == "Item79")
                {
                    OnTouch_Quiz(11);
                }
                else if(Setting.RewardItemID == "Item80")
                {
                    OnTouch_Quiz(12);
                }

                if (Setting.RewardItemID != "Item79" && Setting.RewardItemID != "Item80"
                    && Setting.Text_TI !="")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    DdScene_MainGame.instance.Setting.TI_text.text = Setting.Text_TI;
                    DdScene_MainGame.instance.Setting.TI.SetActive(true);
                    DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                }

                // The Item86 and Item87 objects are granted by touch during the quiz step.
                if (Setting.RewardItemID == "Item86" || Setting.RewardItemID == "Item87")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    UnlockItem();
                }
            }

            else if(DdScene_MainGame.instance._state == eCombinationState.Stage5_HitTree)
            {
                if (item != null && item.ItemName.text != "Item65")
                {
                    if (Setting.Text_TI != "")
                    {
                        DdScene_MainGame.instance.Setting.TI.SetActive(false);
                        DdScene_MainGame.instance.Setting.TI_text.text = Setting.Text_TI;
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                    }
                }

                else if (item != null && item.ItemName.text == "Item65" && Setting.RewardItemID != "Item83")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    DdScene_MainGame.instance.Setting.TI_text.text = "이건 아닌 것 같은데..";
                    DdScene_MainGame.instance.Setting.TI.SetActive(true);
                    DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                }

                if (item != null && Setting.RewardItemID == "Item83" && item.ItemName.text == "Item65")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    DdDungeonPageObject[] objects = Setting.StageRoot.transform.GetChild(0).Find("Page1").GetComponent<DdDungeonPage>()._pageObjects;
                    // Mirror of the Stage2_1_Tree step. With the default of 0, number_stage5
                    // allows four MonkeyTree_Active plays. The fifth Item65 drop reveals the first
                    // Item82 object and the first Item88 object, shows a fixed message, moves to
                    // Stage5_Key, consumes Item65 and hides this object.
                    if (Setting.number_stage5 <= 3)
                    {
                        transform.parent.GetComponent<Animator>().Play("MonkeyTree_Active");
                        Setting.number_stage5++;
                    }
                    else
                    {
                        for (int i = 0; i < objects.Length; i++)
                        {
                            if (objects[i].GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item82")
                            {
                                Setting.Smoke_Tree.SetActive(true);
                                objects[i].gameObject.SetActive(true);
                                break;
                            }
                        }

                        for (int i = 0; i < objects.Length; i++)
                        {
                            if (objects[i].GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item88")
                            {
                                objects[i].gameObject.SetActive(true);
                                break;
                            }
                        }

                        DdScene_MainGame.instance.Setting.TI.SetActive(false);
                        DdScene_MainGame.instance.Setting.TI_text.text = "남은 상자를 열 수 있을 것 같아요";
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                        DdScene_MainGame.instance._state = eCombinationState.Stage5_Key;


                        MainGame.Setting.Inventory.RemoveItem("Item65");
                        this.gameObject.SetActive(false);
                    }
                }
            }

            else if (DdScene_MainGame.instance._state == eCombinationState.Stage5_Key)
            {
                // Item82 held over the Item81 object opens quiz 13. The item is not removed here.
                if (item != null && item.ItemName.text == "Item82"
                    && Setting.RewardItemID == "Item81")
                {
                    OnTouch_Quiz(13);
                }
            }

            // The Item88, Item89 and Item82 objects are granted whenever touched, whatever the
            // state.
            if(Setting.RewardItemID == "Item88" || Setting.RewardItemID == "Item89")
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                UnlockItem();
            }

            if(Setting.RewardItemID == "Item82")
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                UnlockItem();
            }

            // Each of Item66, Item88 and Item89 dropped on the Item64 object lights one jewel and
            // is removed. GoPage6 starts the Minigame6 of that same Item64 object.
            if (item != null && item.ItemName.text == "Item66" && Setting.RewardItemID == "Item64")
            {
                Setting.Jewel_Y.GetComponent<Animator>().Play("Stage5Stone_Y");
                MainGame.Setting.Inventory.RemoveItem("Item66");
            }

            if (item != null && item.ItemName.text == "Item88" && Setting.RewardItemID == "Item64")
            {
                Setting.Jewel_B.GetComponent<Animator>().Play("Stage5Stone_B");
                MainGame.Setting.Inventory.RemoveItem("Item88");
            }

            if (item != null && item.ItemName.text == "Item89" && Setting.RewardItemID == "Item64")
            {
                Setting.Jewel_G.GetComponent<Animator>().Play("Stage5Stone_G");
                MainGame.Setting.Inventory.RemoveItem("Item89");
            }
        }

        /// <summary>
        /// Stage 6 script. The states are Stage6 (quiz 14, Item94 pickup), Stage6_Key (Item94 on
        /// Item91, quiz 15), Stage6_Sadari (quiz 16), Stage6_Jewel (Item95 on Item69 reveals
        /// Item68) and Stage6_Sab (Item68 on Item67 reveals Item70). Grants and the end popup sit
        /// in trailing checks.
        /// </summary>
        public virtual void OnClick_Phase6()
        {
            Debug.Log("[OnTouch]" + this.name);
            JSoundManager.Instance.PlayEffectSync("Drop", 1f, 0);
            DdInventorySlot item = DdInventorySlot.Selected;
            if (DdScene_MainGame.instance._state == eCombinationState.Stage6)
            {
                if (Setting.RewardItemID != "Item90")
                {
                    if (Setting.Text_TI != "")
                    {
                        DdScene_MainGame.instance.Setting.TI.SetActive(false);
                        DdScene_MainGame.instance.Setting.TI_text.text = Setting.Text_TI;
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                    }
                }
                if (Setting.RewardItemID == "Item90")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    OnTouch_Quiz(14);

                }
                // Taking Item94 moves to Stage6_Key, where it must be dropped on the Item91
                // object.
                if (Setting.RewardItemID == "Item94")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    DdScene_MainGame.instance._state = eCombinationState.Stage6_Key;
                    UnlockItem();
                    
                }
            }

            else if(DdScene_MainGame.instance._state == eCombinationState.Stage6_Key)
            {
                if(item != null && Setting.RewardItemID == "Item91" && item.ItemName.text == "Item94")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    OnTouch_Quiz(15);
                }

                if (item != null && Setting.RewardItemID != "Item91" && item.ItemName.text == "Item94")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    DdScene_MainGame.instance.Setting.TI_text.text = "이건 아닌 것 같은데..";
                    DdScene_MainGame.instance.Setting.TI.SetActive(true);
                    DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                }
            }

            else if (DdScene_MainGame.instance._state == eCombinationState.Stage6_Sadari)
            {
                if (Setting.RewardItemID != "Item92")
                {
                    if (Setting.Text_TI != "")
                    {
                        DdScene_MainGame.instance.Setting.TI.SetActive(false);
                        DdScene_MainGame.instance.Setting.TI_text.text = Setting.Text_TI;
                        DdScene_MainGame.instance.Setting.TI.SetActive(true);
                        DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                    }
                }
                if (Setting.RewardItemID == "Item92")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    OnTouch_Quiz(16);

                }
            }

            else if(DdScene_MainGame.instance._state == eCombinationState.Stage6_Jewel)
            {
                // Item95 is removed, and the first Item68 object on Page1 is revealed along with
                // the smoke effect. This object is then hidden without being granted.
                if (item != null && Setting.RewardItemID == "Item69" && item.ItemName.text == "Item95")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    MainGame.Setting.Inventory.RemoveItem("Item95");
                    DdDungeonPageObject[] objects = Setting.StageRoot.transform.GetChild(0).Find("Page1").GetComponent<DdDungeonPage>()._pageObjects;
                    for (int i = 0; i < objects.Length; i++)
                    {
                        if (objects[i].GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item68")
                        {
                            objects[i].gameObject.SetActive(true);
                            Setting.Smoke_Myobi.SetActive(true);
                            break;
                        }
                    }
                    this.gameObject.SetActive(false);
                }

                if (item != null && Setting.RewardItemID != "Item69" && item.ItemName.text == "Item95")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    DdScene_MainGame.instance.Setting.TI_text.text = "이건 아닌 것 같은데..";
                    DdScene_MainGame.instance.Setting.TI.SetActive(true);
                    DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                }
            }

            else if(DdScene_MainGame.instance._state == eCombinationState.Stage6_Sab)
            {
                if (item != null && Setting.RewardItemID == "Item67" && item.ItemName.text == "Item68")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    MainGame.Setting.Inventory.RemoveItem("Item68");
                    DdDungeonPageObject[] objects = Setting.StageRoot.transform.GetChild(0).Find("Page1").GetComponent<DdDungeonPage>()._pageObjects;
                    for (int i = 0; i < objects.Length; i++)
                    {
                        if (objects[i].GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item70")
                        {
                            // GoHome runs on this Item67 object and starts its Minigame7 if that
                            // is still set. It is called only when an Item70 object exists on
                            // Page1, and the Item70 object is revealed at the same time without
                            // waiting for the minigame.
                            GoHome();
                            objects[i].gameObject.SetActive(true);
                            Setting.Smoke_Sand.SetActive(true);
                            break;
                        }
                    }
                    this.gameObject.SetActive(false);
                }

                if (item != null && Setting.RewardItemID != "Item67" && item.ItemName.text == "Item68")
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    DdScene_MainGame.instance.Setting.TI_text.text = "이건 아닌 것 같은데..";
                    DdScene_MainGame.instance.Setting.TI.SetActive(true);
                    DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                }
            }

            // The Item95 and Item68 objects are granted in any state. Taking Item68 also moves to
            // Stage6_Sab, where it is dropped on the Item67 object.
            if (Setting.RewardItemID == "Item95")
			{
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                UnlockItem();
			}

            if (Setting.RewardItemID == "Item68")
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                DdScene_MainGame.instance._state = eCombinationState.Stage6_Sab;
                UnlockItem();
            }
            // Touching the Item70 object shows the phase-6 end popup. It is never granted, so each
            // touch shows the popup again.
            if (Setting.RewardItemID == "Item70")
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                Setting.Popup_final_phase6.SetActive(true);
            }
        }

        /// <summary>
        /// Minimal handler: it plays the touch sound and opens OpenPageID when that is positive,
        /// with no state, lock or reward checks.
        /// </summary>
        public virtual void Onclick_Phase2()
        {
            Debug.Log("[OnTouch]" + this.name);
            JSoundManager.Instance.PlayEffectSync("Drop", 1f, 0);

			if( Setting.OpenPageID > 0 )
			{
				MainGame.OpenDungeonPage(Setting.OpenPageID);
			}
			
		}

		/// <summary>
		/// Reward chain used by the phase handlers; it does nothing while State.Locked is true.
		/// Otherwise it adds 100 to the shared static DdWindow_UI.count and shows the total. It
		/// then grants the first non-empty of RewardItemID, RewardObjectID and OpenPageID, and
		/// applies UnlockDestroy. The score is added on each call, even when every reward field is
		/// already empty: a count of 300 becomes 400 on the first call and 500 on a repeat.
		/// </summary>
		public virtual void UnlockItem()
		{
			if( State.Locked == false )
			{
                DdWindow_UI.count = DdWindow_UI.count + 100;
                DdWindow_UI.instance.Score.text = DdWindow_UI.count.ToString();
                if ( string.IsNullOrEmpty( Setting.RewardItemID ) == false )
				{
					//--
					Inventory.AddItem(Setting.RewardItemID);
					MainGame.OpenRewardItemPopup(Setting.RewardItemID , Setting.RewardExplanation );
					//--
					Setting.RewardItemID = "";
					Setting.RewardExplanation = "";
				}
				else if( string.IsNullOrEmpty( Setting.RewardObjectID ) == false )
				{
					//--
					MainGame.OpenRewardObject( Setting.RewardObjectID );
					//--
					Setting.RewardObjectID = "";
					Setting.RewardExplanation = "";
				}
				else if( Setting.OpenPageID > 0 )
				{
					MainGame.OpenDungeonPage( Setting.OpenPageID );
				}

				//--
				this.gameObject.SetActive( Setting.UnlockDestroy == false );
			}

		}


        /// <summary>
        /// Prepares and opens quiz window number, a 1-based index into Window_Quiz, so number must
        /// lie between 1 and the array length. It resets the window's Result, Quiz and Answer
        /// parts, draws a question for the current stage, fills in the title and image, and shows
        /// the window. Quizzes 1, 2, 3 and 5 also hide this object.
        /// </summary>
        public void OnTouch_Quiz(int number)
        {
            DdScene_MainGame.instance.Setting.Window_Quiz[number - 1].Result.SetActive(false);
            DdScene_MainGame.instance.Setting.Window_Quiz[number - 1].Quiz.SetActive(true);
            DdScene_MainGame.instance.Setting.Window_Quiz[number - 1].Answer.SetActive(true);
            // The level comes from the name of StageRoot's first child: stages 1 to 3 use level 3
            // and stages 4 to 6 use level 4, and RandomCount receives the stage number. An
            // unmatched name leaves level at -1 and skips RandomCount, so _random keeps whatever
            // value it had before.
            int level = -1;
            if (Setting.StageRoot.transform.GetChild(0).name == "DungeonStage1(Clone)")
            {
                level = 3;
                ExcelDataInfoManager.Instance.RandomCount(1);
            }
            else if (Setting.StageRoot.transform.GetChild(0).name == "DungeonStage2(Clone)")
            {
                level = 3;
                ExcelDataInfoManager.Instance.RandomCount(2);
            }
            else if (Setting.StageRoot.transform.GetChild(0).name == "DungeonStage3(Clone)")
            {
                level = 3;
                ExcelDataInfoManager.Instance.RandomCount(3);
            }
            else if (Setting.StageRoot.transform.GetChild(0).name == "DungeonStage4(Clone)")
            {
                level = 4;
                ExcelDataInfoManager.Instance.RandomCount(4);
            }
            else if (Setting.StageRoot.transform.GetChild(0).name == "DungeonStage5(Clone)")
            {
                level = 4;
                ExcelDataInfoManager.Instance.RandomCount(5);
            }
            else if (Setting.StageRoot.transform.GetChild(0).name == "DungeonStage6(Clone)")
            {
                level = 4;
                ExcelDataInfoManager.Instance.RandomCount(6);
            }
            int random = ExcelDataInfoManager.Instance._random;
            // The level is stored on ExcelDataInfoManager before the lookup, even when it is -1.
            ExcelDataInfoManager.Instance._grade = level;
            DdDataInfo_Quest Data = ExcelDataInfoManager.Instance.FindQusetTableData(level, random);
            // Quest text stores line breaks as a backslash followed by n. Replace turns each one
            // into a real newline, so stored text of A, backslash, n, B is shown as A and B on
            // separate lines.
            DdScene_MainGame.instance.Setting.Window_Quiz[number - 1].Title.text = Data.Quest.Replace("\\n", "\n");

            // The sprite is matched by name against the lobby's Quiz_Image list, and the first
            // match wins. With no match the window keeps its previous sprite.
            for (int i = 0; i < DdScene_Lobby.instance.Quiz_Image.Length; i++)
            {
                if (DdScene_Lobby.instance.Quiz_Image[i].name == Data.QuestFile)
                {
                    DdScene_MainGame.instance.Setting.Window_Quiz[number - 1].Q_Image.sprite = DdScene_Lobby.instance.Quiz_Image[i];
                    break;
                }
            }

            if (number == 1)
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                this.gameObject.SetActive(false);
                DdScene_MainGame.instance.Setting.QuizRoot.SetActive(true);
                DdScene_MainGame.instance.Setting.Window_Quiz[0].gameObject.SetActive(true);
                DdScene_MainGame.instance.Setting.Window_Quiz[0].Result.SetActive(false);

            }

            else if (number == 2)
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                this.gameObject.SetActive(false);
                DdScene_MainGame.instance.Setting.QuizRoot.SetActive(true);
                DdScene_MainGame.instance.Setting.Window_Quiz[1].gameObject.SetActive(true);
                DdScene_MainGame.instance.Setting.Window_Quiz[1].Result.SetActive(false);

            }

            else if (number == 3)
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                this.gameObject.SetActive(false);
                DdScene_MainGame.instance.Setting.QuizRoot.SetActive(true);
                DdScene_MainGame.instance.Setting.Window_Quiz[2].gameObject.SetActive(true);
                DdScene_MainGame.instance.Setting.Window_Quiz[2].Result.SetActive(false);

            }
            else if(number == 4)
            {
                // When isCorrect is true, only UI_QuizReward is shown: QuizRoot and the window are
                // not activated, TI stays visible, and the question fields filled above go unused.
                if (Setting.isCorrect == false)
                {
                    DdScene_MainGame.instance.Setting.TI.SetActive(false);
                    DdScene_MainGame.instance.Setting.QuizRoot.SetActive(true);
                    DdScene_MainGame.instance.Setting.Window_Quiz[3].gameObject.SetActive(true);
                    DdScene_MainGame.instance.Setting.Window_Quiz[3].Result.SetActive(false);
                }
                else
                {
                    DdScene_MainGame.instance.Setting.Window_Quiz[3].UI_QuizReward.SetActive(true);
                }
            }

            else if(number == 5)
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                this.gameObject.SetActive(false);
                DdScene_MainGame.instance.Setting.QuizRoot.SetActive(true);
                DdScene_MainGame.instance.Setting.Window_Quiz[4].gameObject.SetActive(true);
                DdScene_MainGame.instance.Setting.Window_Quiz[4].Result.SetActive(false);
            }

            else if (number == 6)
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                DdScene_MainGame.instance.Setting.QuizRoot.SetActive(true);
                DdScene_MainGame.instance.Setting.Window_Quiz[5].gameObject.SetActive(true);
                DdScene_MainGame.instance.Setting.Window_Quiz[5].Result.SetActive(false);
            }

            else if (number == 7)
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                DdScene_MainGame.instance.Setting.QuizRoot.SetActive(true);
                DdScene_MainGame.instance.Setting.Window_Quiz[6].gameObject.SetActive(true);
                DdScene_MainGame.instance.Setting.Window_Quiz[6].Result.SetActive(false);
            }

            else if (number == 8)
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                DdScene_MainGame.instance.Setting.QuizRoot.SetActive(true);
                DdScene_MainGame.instance.Setting.Window_Quiz[7].gameObject.SetActive(true);
                DdScene_MainGame.instance.Setting.Window_Quiz[7].Result.SetActive(false);
            }
         
            else if (number == 9)
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                DdScene_MainGame.instance.Setting.QuizRoot.SetActive(true);
                DdScene_MainGame.instance.Setting.Window_Quiz[8].gameObject.SetActive(true);
                DdScene_MainGame.instance.Setting.Window_Quiz[8].Result.SetActive(false);
            }
            else if (number == 10)
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                DdScene_MainGame.instance.Setting.QuizRoot.SetActive(true);
                DdScene_MainGame.instance.Setting.Window_Quiz[9].gameObject.SetActive(true);
                DdScene_MainGame.instance.Setting.Window_Quiz[9].Result.SetActive(false);
            }
            else if (number == 11)
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                DdScene_MainGame.instance.Setting.QuizRoot.SetActive(true);
                DdScene_MainGame.instance.Setting.Window_Quiz[10].gameObject.SetActive(true);
                DdScene_MainGame.instance.Setting.Window_Quiz[10].Result.SetActive(false);
            }
            else if (number == 12)
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                DdScene_MainGame.instance.Setting.QuizRoot.SetActive(true);
                DdScene_MainGame.instance.Setting.Window_Quiz[11].gameObject.SetActive(true);
                DdScene_MainGame.instance.Setting.Window_Quiz[11].Result.SetActive(false);
            }
            else if (number == 13)
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                DdScene_MainGame.instance.Setting.QuizRoot.SetActive(true);
                DdScene_MainGame.instance.Setting.Window_Quiz[12].gameObject.SetActive(true);
                DdScene_MainGame.instance.Setting.Window_Quiz[12].Result.SetActive(false);
            }
            else if (number == 14)
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                DdScene_MainGame.instance.Setting.QuizRoot.SetActive(true);
                DdScene_MainGame.instance.Setting.Window_Quiz[13].gameObject.SetActive(true);
                DdScene_MainGame.instance.Setting.Window_Quiz[13].Result.SetActive(false);
            }
            else if (number == 15)
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                DdScene_MainGame.instance.Setting.QuizRoot.SetActive(true);
                DdScene_MainGame.instance.Setting.Window_Quiz[14].gameObject.SetActive(true);
                DdScene_MainGame.instance.Setting.Window_Quiz[14].Result.SetActive(false);
            }
            else if (number == 16)
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                DdScene_MainGame.instance.Setting.QuizRoot.SetActive(true);
                DdScene_MainGame.instance.Setting.Window_Quiz[15].gameObject.SetActive(true);
                DdScene_MainGame.instance.Setting.Window_Quiz[15].Result.SetActive(false);
            }
        }

        /// <summary>
        /// Plays Door_Active on this object once both Door_up and Door_down are active, which
        /// happens after both blocks from the end of OnTouch_test have been dropped. With either
        /// one missing, calling it has no effect.
        /// </summary>
        public void DoorState()
        {
            if (Setting.Door_down.activeSelf && Setting.Door_up.activeSelf)
            {
                this.gameObject.GetComponent<Animator>().Play("Door_Active");
                
            }
            
        }

        /// <summary>
        /// For the Item13 object it starts Minigame2, if still set, and grants the reward after a
        /// win. Independently of that, it reveals the first Item19 object on DungeonPage with
        /// Cursor_Active straight away, whatever the minigame result.
        /// </summary>
        public void GoPage2()
        {
            DdDungeonPageObject[] objects = Setting.DungeonPage.GetComponent<DdDungeonPage>()._pageObjects;
            DdScene_MainGame.instance.Setting.TI.SetActive(false);
            if (Setting.RewardItemID == "Item13")
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                if (Setting.MinigameType == eMinigameType.Minigame2)
                {
                    MainGame.StartMinigame(Setting.MinigameType, (succeed) =>
                    {
                        Debug.Log("[MiniGame]Result:" + succeed.ToString());
                        if (succeed == false) return;
                        //--
                        Setting.MinigameType = eMinigameType.None;
                        State.Locked = false;
                        UnlockItem();
                    });
                }

            }

            for (int i = 0; i < objects.Length; i++)
            {
                if (objects[i].GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item19")
                {
                    objects[i].gameObject.SetActive(true);
                    objects[i].GetComponent<Animator>().Play("Cursor_Active");
                    break;

                }
            }
        }

        /// <summary>
        /// Same pattern as GoPage2 for the Item26/Item27 objects and Minigame4. It reveals every
        /// Item34 object on the page, since this loop has no break.
        /// </summary>
        public void GoPage3()
        {
            DdDungeonPageObject[] objects = Setting.DungeonPage.GetComponent<DdDungeonPage>()._pageObjects;
            DdScene_MainGame.instance.Setting.TI.SetActive(false);
            if (Setting.RewardItemID == "Item26" || Setting.RewardItemID == "Item27")
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                if (Setting.MinigameType == eMinigameType.Minigame4)
                {
                    MainGame.StartMinigame(Setting.MinigameType, (succeed) =>
                    {
                        Debug.Log("[MiniGame]Result:" + succeed.ToString());
                        if (succeed == false) return;
                        //--
                        Setting.MinigameType = eMinigameType.None;
                        State.Locked = false;
                        UnlockItem();
                    });
                }

            }
            for (int i = 0; i < objects.Length; i++)
            {
                if (objects[i].GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item34")
                {
                    objects[i].gameObject.SetActive(true);
                    objects[i].GetComponent<Animator>().Play("Cursor_Active");
                    
                }
            }
        }

        /// <summary>
        /// Same pattern for the Item64 object and Minigame6. It reveals the first Item19 object of
        /// DungeonPage, like GoPage2.
        /// </summary>
        public void GoPage6()
        {
            DdDungeonPageObject[] objects = Setting.DungeonPage.GetComponent<DdDungeonPage>()._pageObjects;
            DdScene_MainGame.instance.Setting.TI.SetActive(false);
            if (Setting.RewardItemID == "Item64")
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                if (Setting.MinigameType == eMinigameType.Minigame6)
                {
                    MainGame.StartMinigame(Setting.MinigameType, (succeed) =>
                    {
                        Debug.Log("[MiniGame]Result:" + succeed.ToString());
                        if (succeed == false) return;
                        //--
                        Setting.MinigameType = eMinigameType.None;
                        State.Locked = false;
                        UnlockItem();
                    });
                }

            }

            for (int i = 0; i < objects.Length; i++)
            {
                if (objects[i].GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item19")
                {
                    objects[i].gameObject.SetActive(true);
                    objects[i].GetComponent<Animator>().Play("Cursor_Active");
                    break;

                }
            }
        }

        /// <summary>
        /// Same pattern for the Item67 object and Minigame7, and it reveals every Item34 object on
        /// DungeonPage. OnClick_Phase6 calls it on the Item67 object after the Item68 drop.
        /// </summary>
        public void GoHome()
        {
            DdDungeonPageObject[] objects = Setting.DungeonPage.GetComponent<DdDungeonPage>()._pageObjects;
            DdScene_MainGame.instance.Setting.TI.SetActive(false);
            if (Setting.RewardItemID == "Item67")
            {
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                if (Setting.MinigameType == eMinigameType.Minigame7)
                {
                    MainGame.StartMinigame(Setting.MinigameType, (succeed) =>
                    {
                        Debug.Log("[MiniGame]Result:" + succeed.ToString());
                        if (succeed == false) return;
                        //--
                        Setting.MinigameType = eMinigameType.None;
                        State.Locked = false;
                        UnlockItem();
                    });
                }

            }

            for (int i = 0; i < objects.Length; i++)
            {
                if (objects[i].GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item34")
                {
                    objects[i].gameObject.SetActive(true);
                    objects[i].GetComponent<Animator>().Play("Cursor_Active");
                }
            }
        }

        /// <summary>
        /// Hides this door, and shows the phase-4 end popup if the other final door is already
        /// inactive. Example: the Item50 door finishes first while the Item51 door is still active,
        /// so nothing is shown; when Item51 finishes, the Item50 door is inactive and the popup
        /// opens. Neither door is granted, so both keep the RewardItemID each uses to find the
        /// other.
        /// </summary>
        public void GoFinal()
        {
            DdDungeonPageObject[] objects = Setting.DungeonPage.GetComponent<DdDungeonPage>()._pageObjects;
            this.gameObject.SetActive(false);
            if (Setting.RewardItemID == "Item50")
            {
                for (int i = 0; i < objects.Length; i++)
                {
                    if (objects[i].GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item51" && objects[i].gameObject.activeSelf == false)
                    {
                        Debug.Log("End팝업");
                        Setting.Popup_final_phase4.SetActive(true);
                        break;
                    }

                }

            }
            else if (Setting.RewardItemID == "Item51")
            {
                for (int i = 0; i < objects.Length; i++)
                {
                    if (objects[i].GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item50" && objects[i].gameObject.activeSelf == false)
                    {
                        Debug.Log("End팝업");
                        Setting.Popup_final_phase4.SetActive(true);
                        break;
                    }

                }


            }
        }
        /// <summary>
        /// Only stage 1 is handled, by showing the lobby's stage select popup. Any other value does
        /// nothing.
        /// </summary>
        public void OnClick_Final(int stage)
        {
            if (stage == 1)
            {
                DdScene_Lobby.instance.PopupStageSelect.SetActive(true);
            }
        }

        /// <summary>
        /// Does nothing unless OpenPageID is positive. Then it opens that page, shows a fixed
        /// message and re-enables the hint. On Page2 under StageRoot's first child it hides the
        /// Item26 and Item27 objects and shows the Item50 and Item51 final doors, then moves to
        /// BackStage1_2_2. Objects whose RewardItemID an earlier grant already cleared no longer
        /// match and are left as they are.
        /// </summary>
        public void GoStage3()
        {
            if (Setting.OpenPageID > 0)
            {
                MainGame.OpenDungeonPage(Setting.OpenPageID);
                DdScene_MainGame.instance.Setting.TI_text.text = "획득한 아이템으로 무엇을 할 수 있을까요?";
                DdScene_MainGame.instance.Setting.TI.SetActive(true);
                DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                Setting.Hint.GetComponent<Animator>().Play("Hint_Active");
                Setting.Hint.GetComponent<Button>().interactable = true;
                Setting.Hint.GetComponent<DdWindow_Hint>().Image.GetComponent<Image>().color = Color.white;

                DdDungeonPageObject[] objects = Setting.StageRoot.transform.GetChild(0).Find("Page2").GetComponent<DdDungeonPage>()._pageObjects;
                for (int i = 0; i < objects.Length; i++)
                {
                    if (objects[i].GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item26" || 
                        objects[i].GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item27")
                    {
                        objects[i].gameObject.SetActive(false);
                       
                    }
                    else if (objects[i].GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item50" ||
                        objects[i].GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item51")
                    {
                        objects[i].gameObject.SetActive(true);

                    }
                }
                DdScene_MainGame.instance._state = eCombinationState.BackStage1_2_2;
            }
        }
    }
}
