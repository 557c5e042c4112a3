/*
 * Handles the hint button. After a sound effect it reads the shared
 * DdScene_MainGame.instance._state and, for each listed state, searches the DdInventory slots by
 * item ID text to point the player at the item to use next. Most states highlight the found slot
 * with a shadow and an animated Target cursor, and turn on a particle object. The two sign states
 * instead play Sign_Active on a page object under StageRoot. An unlisted state, or a required item
 * missing from the inventory, produces only the sound.
 */
using Zensator.DinoDungeonExplorer;
using LeTai.TrueShadow;
using UnityEngine;
using UnityEngine.SceneManagement;
using static UnityEngine.UI.Image;

namespace Zensator.Dino
{
    /// <summary>
    /// Particle objects are only switched on here, apart from children of Particle_3stone; nothing
    /// in this class turns them or the slot cursors back off.
    /// </summary>
    public class DdWindow_Hint : MonoBehaviour
    {
        /// <summary>
        /// Must carry a DdInventory. Its _slots are matched by ItemName.text, which is compared
        /// against item IDs such as "Item14".
        /// </summary>
        public GameObject inventory;
        public GameObject Particle_spider;
        public GameObject Particle_turtle;
        public GameObject Particle_rock;
        public GameObject Particle_box;
        public GameObject Particle_Door;
        /// <summary>
        /// Needs at least three children; child 2 is shown or hidden separately from children 0 and
        /// 1, depending on which stone step is active.
        /// </summary>
        public GameObject Particle_3stone;
        public GameObject Particle_Fish;
        public GameObject Particle_Tree;
        public GameObject Sign;
        /// <summary>
        /// Its first child holds Page1 and Page2 objects, each with a DdDungeonPage whose
        /// _pageObjects are searched by RewardItemID.
        /// </summary>
        public GameObject StageRoot;
        public GameObject Smoke_turtle_left;
        public GameObject Smoke_turtle_right;
        public GameObject Smoke_Quiz;
        public GameObject Image;
        /// <summary>
        /// Only the first branch matching _state runs. Most branches scan slots from index 0 and
        /// stop at the first match, so when an ID sits in more than one slot only the lowest index
        /// is highlighted.
        /// </summary>
        public void OnClick_Hint()
        {
            JSoundManager.Instance.PlayEffectSync("Special4", 1f, 0);
            if (DdScene_MainGame.instance._state == eCombinationState.Dragonfly_UnLock)
            {
                for(int i = 0; i < inventory.GetComponent<DdInventory>()._slots.Length; i++)
                {
                    if(inventory.GetComponent<DdInventory>()._slots[i].ItemName.text == "Item14")
                    {
                        Particle_spider.SetActive(true);
                        // This highlight pattern is repeated in most branches: enable TrueShadow
                        // on the slot, activate its Target child and play Cursor_Active. Each slot
                        // therefore needs a TrueShadow and a child named Target with an Animator.
                        inventory.GetComponent<DdInventory>()._slots[i].GetComponent<TrueShadow>().enabled = true;
                        inventory.GetComponent<DdInventory>()._slots[i].transform.Find("Target").gameObject.SetActive(true);
                        inventory.GetComponent<DdInventory>()._slots[i].transform.Find("Target").GetComponent<Animator>().Play("Cursor_Active");
                        break;
                    }
                }
            }
            else if(DdScene_MainGame.instance._state == eCombinationState.Toad_Lock)
            {
                for(int i = 0; i < inventory.GetComponent<DdInventory>()._slots.Length; i++)
                {
                    // Either of two IDs qualifies; whichever sits at the lower slot index gets the
                    // cursor.
                    if(inventory.GetComponent<DdInventory>()._slots[i].ItemName.text == "Item01" ||
                        inventory.GetComponent<DdInventory>()._slots[i].ItemName.text == "Item02")
                    {
                        Particle_turtle.SetActive(true);
                        inventory.GetComponent<DdInventory>()._slots[i].GetComponent<TrueShadow>().enabled = true;
                        inventory.GetComponent<DdInventory>()._slots[i].transform.Find("Target").gameObject.SetActive(true);
                        inventory.GetComponent<DdInventory>()._slots[i].transform.Find("Target").GetComponent<Animator>().Play("Cursor_Active");
                        break;
                    }
                }

            }
            else if (DdScene_MainGame.instance._state == eCombinationState.SignActive_1_2)
            {
                // In the sign branches the inventory item only gates the hint. The highlight goes
                // to the page object whose RewardItemID matches, via Sign_Active, and no slot
                // cursor or particle is shown.
                for(int i = 0; i < inventory.GetComponent<DdInventory>()._slots.Length; i++)
                {
                    if(inventory.GetComponent<DdInventory>()._slots[i].ItemName.text == "Item28")
                    {
                        DdDungeonPageObject[] page2 = StageRoot.transform.GetChild(0).Find("Page2").GetComponent<DdDungeonPage>()._pageObjects;
                        foreach (DdDungeonPageObject go in page2)
                        {
                            if (go.GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item29")
                            {
                                go.GetComponent<Animator>().Play("Sign_Active");
                                break;
                            }
                        }
                        // Stops the slot scan once the page has been searched, whether or not a
                        // page object matched.
                        break;
                    }
                }
            }
            else if (DdScene_MainGame.instance._state == eCombinationState.BackStage1_1)
            {
                for (int i = 0; i < inventory.GetComponent<DdInventory>()._slots.Length; i++)
                {
                    if (inventory.GetComponent<DdInventory>()._slots[i].ItemName.text == "Item28")
                    {
                        Particle_rock.SetActive(true);
                        inventory.GetComponent<DdInventory>()._slots[i].GetComponent<TrueShadow>().enabled = true;
                        inventory.GetComponent<DdInventory>()._slots[i].transform.Find("Target").gameObject.SetActive(true);
                        inventory.GetComponent<DdInventory>()._slots[i].transform.Find("Target").GetComponent<Animator>().Play("Cursor_Active");
                        break;
                    }
                }
            }
            else if (DdScene_MainGame.instance._state == eCombinationState.SignActive_1_1)
            {
                for (int i = 0; i < inventory.GetComponent<DdInventory>()._slots.Length; i++)
                {
                    if (inventory.GetComponent<DdInventory>()._slots[i].ItemName.text == "Item31")
                    {
                        DdDungeonPageObject[] page1 = StageRoot.transform.GetChild(0).Find("Page1").GetComponent<DdDungeonPage>()._pageObjects;
                        foreach (DdDungeonPageObject go in page1)
                        {
                            if (go.GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item32")
                            {
                                go.GetComponent<Animator>().Play("Sign_Active");
                                break;
                            }
                        }
                        break;
                    }
                }
            }
            else if (DdScene_MainGame.instance._state == eCombinationState.BackStage1_2)
            {
                for (int i = 0; i < inventory.GetComponent<DdInventory>()._slots.Length; i++)
                {
                    if (inventory.GetComponent<DdInventory>()._slots[i].ItemName.text == "Item31")
                    {
                        Particle_box.SetActive(true);
                        inventory.GetComponent<DdInventory>()._slots[i].GetComponent<TrueShadow>().enabled = true;
                        inventory.GetComponent<DdInventory>()._slots[i].transform.Find("Target").gameObject.SetActive(true);
                        inventory.GetComponent<DdInventory>()._slots[i].transform.Find("Target").GetComponent<Animator>().Play("Cursor_Active");
                        break;
                    }
                }
            } 
            else if (DdScene_MainGame.instance._state == eCombinationState.Redstone)
            {
                for (int i = 0; i < inventory.GetComponent<DdInventory>()._slots.Length; i++)
                {
                    if (inventory.GetComponent<DdInventory>()._slots[i].ItemName.text == "Item33")
                    {
                        Particle_Door.SetActive(true);
                        inventory.GetComponent<DdInventory>()._slots[i].GetComponent<TrueShadow>().enabled = true;
                        inventory.GetComponent<DdInventory>()._slots[i].transform.Find("Target").gameObject.SetActive(true);
                        inventory.GetComponent<DdInventory>()._slots[i].transform.Find("Target").GetComponent<Animator>().Play("Cursor_Active");
                        break;
                    }
                }
            }
            else if (DdScene_MainGame.instance._state == eCombinationState.BackStage1_2_2)
            {
                // Both items must be present. For each Item41 slot, the inner loop finds the first
                // Item45 slot and highlights both.
                for (int i = 0; i < inventory.GetComponent<DdInventory>()._slots.Length; i++)
                {
                    if (inventory.GetComponent<DdInventory>()._slots[i].ItemName.text == "Item41")
                    {
                        for (int a = 0; a < inventory.GetComponent<DdInventory>()._slots.Length; a++)
                        {
                            if (inventory.GetComponent<DdInventory>()._slots[a].ItemName.text == "Item45")
                            {
                                Particle_3stone.SetActive(true);
                                // Turns child 2 off and leaves children 0 and 1 as they are, the
                                // reverse of the RightStone branch.
                                Particle_3stone.transform.GetChild(2).gameObject.SetActive(false);
                                inventory.GetComponent<DdInventory>()._slots[i].GetComponent<TrueShadow>().enabled = true;
                                inventory.GetComponent<DdInventory>()._slots[i].transform.Find("Target").gameObject.SetActive(true);
                                inventory.GetComponent<DdInventory>()._slots[i].transform.Find("Target").GetComponent<Animator>().Play("Cursor_Active");
                                inventory.GetComponent<DdInventory>()._slots[a].GetComponent<TrueShadow>().enabled = true;
                                inventory.GetComponent<DdInventory>()._slots[a].transform.Find("Target").gameObject.SetActive(true);
                                inventory.GetComponent<DdInventory>()._slots[a].transform.Find("Target").GetComponent<Animator>().Play("Cursor_Active");
                                // Leaves only the inner loop; the outer scan continues, so a
                                // second Item41 slot would be highlighted too.
                                break;
                            }
                        }
                        
                    }
                }
            }
            else if (DdScene_MainGame.instance._state == eCombinationState.BackStage1_2_2_RightStone)
            {
                // The follow-up stone step shows only child 2 of Particle_3stone, so only that
                // target carries the effect.
                for (int i = 0; i < inventory.GetComponent<DdInventory>()._slots.Length; i++)
                {
                    if (inventory.GetComponent<DdInventory>()._slots[i].ItemName.text == "Item47")
                    {
                        Particle_3stone.SetActive(true);
                        Particle_3stone.transform.GetChild(0).gameObject.SetActive(false);
                        Particle_3stone.transform.GetChild(1).gameObject.SetActive(false);
                        Particle_3stone.transform.GetChild(2).gameObject.SetActive(true);
                        inventory.GetComponent<DdInventory>()._slots[i].GetComponent<TrueShadow>().enabled = true;
                        inventory.GetComponent<DdInventory>()._slots[i].transform.Find("Target").gameObject.SetActive(true);
                        inventory.GetComponent<DdInventory>()._slots[i].transform.Find("Target").GetComponent<Animator>().Play("Cursor_Active");
                        break;
                    }
                }
                
            }
            else if(DdScene_MainGame.instance._state == eCombinationState.Stage2_1_Fish)
            {
                for(int i = 0; i < inventory.GetComponent<DdInventory>()._slots.Length; i++)
                {
                    if(inventory.GetComponent<DdInventory>()._slots[i].ItemName.text == "Item74")
                    {
                        Particle_Fish.SetActive(true);
                        inventory.GetComponent<DdInventory>()._slots[i].GetComponent<TrueShadow>().enabled = true;
                        inventory.GetComponent<DdInventory>()._slots[i].transform.Find("Target").gameObject.SetActive(true);
                        inventory.GetComponent<DdInventory>()._slots[i].transform.Find("Target").GetComponent<Animator>().Play("Cursor_Active");
                        // return has the same effect as break here, since nothing runs after the
                        // if-else chain.
                        return;
                    }
                }
            }
            else if(DdScene_MainGame.instance._state == eCombinationState.Stage2_1_Tree)
            {
                for(int i = 0; i < inventory.GetComponent<DdInventory>()._slots.Length; i++)
                {
                    if(inventory.GetComponent<DdInventory>()._slots[i].ItemName.text == "Item76")
                    {
                        Particle_Tree.SetActive(true);
                        inventory.GetComponent<DdInventory>()._slots[i].GetComponent<TrueShadow>().enabled = true;
                        inventory.GetComponent<DdInventory>()._slots[i].transform.Find("Target").gameObject.SetActive(true);
                        inventory.GetComponent<DdInventory>()._slots[i].transform.Find("Target").GetComponent<Animator>().Play("Cursor_Active");
                        return;
                    }
                }
            }

        }
    }
}
