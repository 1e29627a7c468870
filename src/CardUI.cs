/*
 * Shows a card's role icon, role name and description in three UI fields, and keeps the card so
 * drag handling can read it back.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardUI : MonoBehaviour
{
    public Image icon;
    public Text name;
    public Text desc;
    private Card card;

    public void SetCard(Card card)
    {
        this.card = card;
        icon.sprite = this.card.Role.Icon;
        name.text = this.card.Role.Name;
        desc.text = this.card.Desc;
    }
    public Card GetCard()
    {
        return card;
    }
}
