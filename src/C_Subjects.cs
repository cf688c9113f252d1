/*
 * An item shown in the bag. StartGame resets it, hidden, under mh_parent[0], and ScanBaggage fades
 * and scales it in, after which it can be dragged. Dropping it where a ray hits an object named
 * "Korzina" reparents it to mh_parent[1] and drops it to a z given by the controller's AddCount.
 * Any other drop sends it back to startPos.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class C_Subjects : MonoBehaviour
{
    [SerializeField]
    private C_TamognyController c_tamognyController;
    [SerializeField]
    private SpriteRenderer mh_spriteRenderer;
    [SerializeField]
    private BoxCollider2D mb_boxCollider;
    [SerializeField]
    private GameObject[] mh_parent;

    [SerializeField]
    private AnimationCurve _colorCurve;
    [SerializeField]
    private AnimationCurve _sizeCurve;
    [SerializeField]
    private AnimationCurve ac_zPosDone;
    [SerializeField]
    private AnimationCurve ac_yPosDone;

    public Vector3 startPos;
    public Vector3 startScale;
    public int id;

    public void StartGame(Sprite newSprite, int newId)
    {
        mb_boxCollider.enabled = false;
        transform.parent = mh_parent[0].transform;
        transform.localScale = startScale;
        mh_spriteRenderer.sprite = newSprite;
        // Alpha 0 keeps the item invisible until a scan, and with the collider off it cannot be
        // dragged yet.
        mh_spriteRenderer.color = new Vector4(1, 1, 1, 0);
        transform.localPosition = startPos ;
        id = newId;
    }
    
    public void ScanBaggage()
    {
        StopCoroutine("IEScan");
        StartCoroutine("IEScan");
    }
    
    void OnMouseDrag()
    {
        // Stopping a running return lets the drag take over. While held, the item sits at world z
        // 3 at scale 1.2.
        StopCoroutine("IEReturn");
        Vector3 menPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        menPosition.z = 3;
        transform.position = menPosition;
        transform.localScale = new Vector3(1.2f, 1.2f, 1);
    }

    void OnMouseUp()
    {
        // The collider is turned back on only when the item is sent back, so an item placed in the
        // bin cannot be picked up again.
        mb_boxCollider.enabled = false;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 20))
        {
            if(hit.collider.gameObject.name == "Korzina")
            {
                C_Audio.f_PlayOneShot(38);
                transform.parent = mh_parent[1].transform;
                StartCoroutine("IEMove");
            }
            else
            {
                mb_boxCollider.enabled = true;
                transform.localScale = startScale;
                StopCoroutine("IEReturn");
                StartCoroutine("IEReturn");
            }
        }
        else
        {
            mb_boxCollider.enabled = true;
            transform.localScale = startScale;
            StopCoroutine("IEReturn");
            StartCoroutine("IEReturn");
        }
    }

    //Появляется рисунок и ставится в центр.
    IEnumerator IEScan()
    {
        float _step = 0;
        while(_step < 1)
        {
            _step += 0.5f * Time.deltaTime;
            mh_spriteRenderer.color = new Color(1, 1, 1, _colorCurve.Evaluate(_step));
            transform.localScale = new Vector3(_sizeCurve.Evaluate(_step), _sizeCurve.Evaluate(_step), 1);
            yield return null;
        }
        // Dragging becomes possible only after the reveal of about 2 s (1 / 0.5) finishes.
        mb_boxCollider.enabled = true;
    }


    //Перемещение на корзину.
    IEnumerator IEMove()
    {
        float _step = 0;
        // Setting transform.parent in OnMouseUp kept the world position, so the local y read here
        // is relative to the new parent.
        transform.localScale = new Vector3(1, 1, 1);
        transform.localPosition = new Vector3(Random.Range(-0.1f, 0.1f), transform.localPosition.y, transform.localPosition.z);
        Keyframe _yPos = new Keyframe(0, transform.localPosition.y);
        // AddCount is called once per placed item, and its return value becomes the end z of the
        // drop. The shared curve keys are rewritten on each placement.
        Keyframe _zPos = new Keyframe(1, c_tamognyController.AddCount());
        ac_yPosDone.MoveKey(0, _yPos);
        ac_zPosDone.MoveKey(1, _zPos);
        C_Audio.f_PlayOneShot(35);
        while (_step < 1)
        {
            // The drop lasts about 0.67 s (1 / 1.5).
            _step += 1.5f * Time.deltaTime;
            transform.localPosition = new Vector3(transform.localPosition.x, ac_yPosDone.Evaluate(_step), ac_zPosDone.Evaluate(_step));
            yield return null;
        }
    }

    //Возврат на место.
    IEnumerator IEReturn()
    {
        C_Audio.f_PlayOneShot(36);
        float _step = 0;
        while (_step < 1)
        {
            _step += 0.3f * Time.deltaTime;
            // Eases toward startPos, closing about 5% of the gap per frame at 60 fps, and stops
            // after about 3.3 s (1 / 0.3).
            transform.localPosition = Vector3.Lerp(transform.localPosition, startPos, 3 * Time.deltaTime);
            yield return null;
        }
    }


}
