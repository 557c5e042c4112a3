/*
 * Handles drops onto a card pile and double-clicks on a card in this solitaire board. A drop first
 * checks that the card leading the selection has a tag this pile accepts. It then turns the top
 * card of each table deck and of the unfolded deck upright and makes it draggable, and opens empty
 * table decks to kings. Finally it rewrites the dropped card's accepted tags, so the card itself
 * becomes the next drop target. A double-click fakes that same drop onto whichever suit pile
 * accepts the clicked card.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ManageCardDrops : MonoBehaviour, IDropHandler, IPointerClickHandler {

    public SolitaireController solitaireController;
    public DDCanvas DDcanvas;
    public DDVessel DDvessel;
    /// <summary>
    /// Set on the pile receiving the drop; ReplaceEnabledTags copies it onto the dropped card, so
    /// that card takes on the suit or table rule.
    /// </summary>
    public bool isSuit;

    /// <summary>
    /// Time of the previous click, used by OnPointerClick to detect a second click within interval
    /// seconds.
    /// </summary>
    private float lastClick = 0;
    private float interval = 0.4f;
    
    void Start() {
        
        DDvessel = GetComponent<DDVessel>();

    }
    
    public void OnDrop(PointerEventData eventData) {
        // Drops are ignored on objects without a DDVessel component.
        if(DDvessel != null) {
            UnfoldFirstCardsAndEnableDrag();
        }
    }

    public void UnfoldFirstCardsAndEnableDrag() {
        Quaternion rotation = Quaternion.Euler(0, 0, 0);
        // Stays empty when nothing is selected, so the drop then goes through only if the accepted
        // tags contain an empty string.
        string selectedCardTag = "";
        if(DDcanvas.SelectedUnits.Count > 0) {
            selectedCardTag = DDcanvas.SelectedUnits[0].tag;
        }
        if(DDvessel.dropInEnabledTags.Contains(selectedCardTag)) {
            // Tags are strings of the form "suit-number", and the loop covers table decks 0 to 6.
            for(int i = 0; i < 7; i++) {
                if(solitaireController.tableDecks[i].transform.childCount > 0) {
                    var lastChild = solitaireController.tableDecks[i].transform.GetChild(solitaireController.tableDecks[i].transform.childCount - 1);
                    lastChild.GetComponent<RectTransform>().rotation = rotation;
                    lastChild.GetComponent<DDUnit>().canDrag = true;
                    lastChild.GetComponent<DDUnit>().canSelect = true;
                } else if (solitaireController.tableDecks[i].GetComponent<DDVessel>().dropInEnabledTags.Count == 0) {
                    string[] tags = {"spades-13", "hearts-13", "diamonds-13", "clubs-13"};
                    DDVessel kingDeck = solitaireController.tableDecks[i].GetComponent<DDVessel>();
                    foreach(string tag in tags) {
                        kingDeck.dropInEnabledTags.Add(tag);
                    }
                }
            }
            if(solitaireController.unfoldedDeck.transform.childCount > 0) {
                var lastChild = solitaireController.unfoldedDeck.transform.GetChild(solitaireController.unfoldedDeck.transform.childCount - 1);
                lastChild.GetComponent<RectTransform>().rotation = rotation;
                lastChild.GetComponent<DDUnit>().canDrag = true;
                lastChild.GetComponent<DDUnit>().canSelect = true;
            } else if(solitaireController.unfoldedDeckHidden.transform.childCount > 0) {
                var lastChild = solitaireController.unfoldedDeckHidden.transform.GetChild(solitaireController.unfoldedDeckHidden.transform.childCount - 1);
                lastChild.GetComponent<RectTransform>().rotation = rotation;
                lastChild.GetComponent<DDUnit>().canDrag = true;
                lastChild.GetComponent<DDUnit>().canSelect = true;
                lastChild.transform.SetParent(solitaireController.unfoldedDeck.transform);
            }

            ReplaceEnabledTags(selectedCardTag);
        }
    }

    public void ReplaceEnabledTags(string tag) { // 애매할때는 초기화 다 해주기
        // Reads the first selected unit's components, which must exist or these lines fail.
        DDVessel dDVessel = DDcanvas.SelectedUnits[0].GetComponent<DDVessel>();
        ManageCardDrops manageCardDrops = DDcanvas.SelectedUnits[0].GetComponent<ManageCardDrops>();
        GridLayoutGroup gridLayoutGroup = DDcanvas.SelectedUnits[0].GetComponent<GridLayoutGroup>();

        if(isSuit) {
            manageCardDrops.isSuit = true;
            gridLayoutGroup.padding.top = 0;
            gridLayoutGroup.spacing = new Vector2(0, -160);
            dDVessel.dropInEnabledTags.Clear();
            // 같은 수트에 값이 하나 더 큰 카드 넣기
            string suitName = tag.Split('-')[0];
            // Suit piles build upward in one suit: "hearts-5" makes the card accept only
            // "hearts-6". int.Parse throws if the part after the dash is not a number.
            int number = int.Parse(tag.Split('-')[1]) + 1;
            string candId = suitName + "-" + number.ToString();
            dDVessel.dropInEnabledTags.Add(candId);

        } else {
            manageCardDrops.isSuit = false;
            gridLayoutGroup.padding.top = 40;
            gridLayoutGroup.spacing = new Vector2(0, -120);
            dDVessel.dropInEnabledTags.Clear();
            // 숫자가 한 단위 낮은 다른 ottjs 카드 넣기
            string suitName = tag.Split('-')[0];
            // Table piles build downward in alternating colours: "spades-7" makes the card accept
            // "hearts-6" and "diamonds-6".
            int number = int.Parse(tag.Split('-')[1]) - 1;
            string compSuit1 = "";
            string compSuit2 = "";
            if(suitName == "spades" || suitName == "clubs") {
                compSuit1 = "hearts-" + number.ToString();
                compSuit2 = "diamonds-" + number.ToString();
            } else if (suitName == "hearts" || suitName == "diamonds") {
                compSuit1 = "spades-" + number.ToString();
                compSuit2 = "clubs-" + number.ToString();
            }
            dDVessel.dropInEnabledTags.Add(compSuit1);
            dDVessel.dropInEnabledTags.Add(compSuit2);
        }
    }

    public void OnPointerClick(PointerEventData eventData) {
        // A second click less than 0.4 s after the previous one counts as a double-click;
        // lastClick is updated after every click.
        if(lastClick + interval > Time.time) {
            AutoDropInSuit();
        }

        lastClick = Time.time;
    }

    public void AutoDropInSuit() {
        DDUnit clickedCard = GetComponent<DDUnit>();
        if(clickedCard && clickedCard.canDrag) {
            // This holds the canvas's own selection list, so clearing it here changes the canvas
            // selection.
            List<DDUnit> selectedUnitsTemp = DDcanvas.SelectedUnits;
            foreach(Transform suit in solitaireController.suits) {
                
                Transform lastTransform = solitaireController.FindLastTransformInHierarchy(suit);
                if(lastTransform.GetComponent<DDVessel>().dropInEnabledTags.Contains(clickedCard.tag)) {
                    // The selection is made to hold only the clicked card, because the drop
                    // handler reads SelectedUnits[0].
                    selectedUnitsTemp.Clear();
                    selectedUnitsTemp.Add(clickedCard);
                    clickedCard.IsBeingDragged = true;
                    // IsBeingDragged is true only while this simulated drop runs. The loop does
                    // not stop after a match, so every accepting suit pile receives the drop.
                    ExecuteEvents.Execute<IDropHandler>(lastTransform.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.dropHandler);
                    clickedCard.IsBeingDragged = false;
                }
            }
        }
    }
}
