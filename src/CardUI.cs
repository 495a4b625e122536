using UnityEngine;
using UnityEngine.UI;

public class CardUI : MonoBehaviour
{
    public BaseCard card;

    public bool IsSelected { get; set; }

    private void Awake()
    {
        // a click on the card selects it, another one puts it back
        GetComponent<Button>().onClick.AddListener(delegate
        {
            IsSelected = !IsSelected;
        });
    }

    public void SetParent(RectTransform parent)
    {
        transform.SetParent(parent);
    }

    public void SetPos(Vector3 pos)
    {
        transform.localPosition = pos;
    }
}
