using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On the puzzle-part prefab: the player drags a tray piece onto its outline on the table.
/// </summary>
public class DragDrop : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public bool inposibleToMoveItAfterRightPlace;

    private bool dragging;
    private Transform startParent;
    private Vector3 startPosition;

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (inposibleToMoveItAfterRightPlace)
        {
            return;
        }
        dragging = true;
        startParent = transform.parent;
        startPosition = transform.localPosition;
        // On the table, so that playSceneController.UnFocused reaches the piece.
        transform.SetParent(Camera.main.GetComponent<playSceneController>().table, true);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (dragging)
        {
            transform.position = eventData.position;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        EndDragFunc();
    }

    public void EndDragFunc()
    {
        if (inposibleToMoveItAfterRightPlace || !dragging)
        {
            return;
        }
        dragging = false;
        playSceneController controller = Camera.main.GetComponent<playSceneController>();
        foreach (Transform outline in controller.table)
        {
            // The outline of part k is named as its tray piece, and its DragDrop was destroyed.
            if (outline.name == name && outline.GetComponent<DragDrop>() == null)
            {
                Vector2 box = outline.GetComponent<BoxCollider2D>().size;
                Vector3 offset = transform.position - outline.position;
                if (System.Math.Abs(offset.x) <= box.x / 2 && System.Math.Abs(offset.y) <= box.y / 2)
                {
                    transform.position = outline.position;
                    inposibleToMoveItAfterRightPlace = true;
                    controller.CountEmptyFields();
                    return;
                }
            }
        }
        transform.SetParent(startParent, false);
        transform.localPosition = startPosition;
    }
}
