using UnityEngine;

/// <summary>
/// The Shop's card swipe: a one-finger swipe to the left shows the next card, to the right the
/// previous one, staying within the cards.
/// </summary>
public class SwipeCard : MonoBehaviour
{
    [SerializeField] int numberCard;
    Vector2 startPosition;

    void Update()
    {
        if (Input.touchCount != 1)
        {
            return;
        }
        Touch touch = Input.GetTouch(0);
        if (touch.phase == TouchPhase.Began)
        {
            startPosition = touch.position;
        }
        else if (touch.phase == TouchPhase.Ended)
        {
            float dx = touch.position.x - startPosition.x;
            if (Mathf.Abs(dx) <= Mathf.Abs(touch.position.y - startPosition.y))
            {
                return;
            }
            ShopManager shopManager = ShopManager.Instance;
            if (dx < 0 && shopManager.idCardShow < numberCard - 1)
            {
                shopManager.idCardShow++;
            }
            else if (dx > 0 && shopManager.idCardShow > 0)
            {
                shopManager.idCardShow--;
            }
        }
    }
}
