using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragUI : Image,IDragHandler,IBeginDragHandler,IEndDragHandler
{
	public Vector3 initPosition;
	private Card card;
    public void OnDrag(PointerEventData eventData)
	{
		// Converts the mouse position to coordinates centred on the screen.
		Vector3 pos = new Vector3(Input.mousePosition.x - Screen.width/2, Input.mousePosition.y - Screen.height/2, 0);
		// Moves by the change since the last event, so the card follows the pointer without
		// jumping.
		transform.localPosition += pos - initPosition;
		initPosition = pos;
		//刷新刚刚拖拽完毕的图片的位置应该在上一次的鼠标位置基础上累加位置差值
		if (transform.localPosition.y > 300)
        {
			GameFacade.Instance.ShowHint(card,true);
		}else if (transform.localPosition.y < -300)
        {
			GameFacade.Instance.ShowHint(card, false);
		}else
        {
			GameFacade.Instance.HideHint();
		}
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		if (transform.localPosition.y > 300)
        {
			card.OnSucceed();
		}else if (transform.localPosition.y < -300)
        {
			card.OnDefeated();
		}else
        {
			// Cards released inside the band return to the panel's centre over 0.3 seconds.
			transform.DOLocalMove(Vector3.zero, 0.3f);//判定基准点开始移动
		}
	}
	public void OnBeginDrag(PointerEventData eventData)
    {
		// The card snaps to the centre each time a drag begins, so thresholds are measured from
		// there; the pointer's place then is the reference for the first drag event.
		initPosition = new Vector3(Input.mousePosition.x - Screen.width/2, Input.mousePosition.y - Screen.height/2, 0);//第一个拖拽事件开始时的鼠标位置
		transform.localPosition = Vector3.zero;//判定基准点

		// The card is fetched once per drag from the sibling CardUI.
		card = GetComponent<CardUI>().GetCard();
    }
}
