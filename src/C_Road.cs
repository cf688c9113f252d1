/*
 * Scrolls the road once the lever has been pulled. StartGame sets the speed and the sideways step
 * to zero and starts a coroutine that runs for about 20 s, since its step rises by 0.05 per
 * second. Each frame both road pieces move down by the current speed, and every lane marker shifts
 * in local x by _stepX. A marker that passes a world-x limit is put back at a fixed start point.
 */
using System.Collections;
using UnityEngine;

public class C_Road : MonoBehaviour
{
    [SerializeField] Transform[] mh_road;
    [SerializeField] Transform[] mh_polosaLeft;
    [SerializeField] Transform[] mh_polosaRight;

    /// <summary>
    /// Grows by 0.2 each second, so it reaches about 4 units per second when the coroutine ends.
    /// </summary>
    public float _speed;
    /// <summary>
    /// Added to each marker's x once per frame. It falls by 0.006 each second and reaches about
    /// -0.12 after 20 s.
    /// </summary>
    public float _stepX;

    public void StartGame()
    {
        _speed = 0;
        _stepX = 0;
        StartCoroutine("IERoadMuve");
    }

    IEnumerator IERoadMuve()
    {
        float _step = 0;
        while (_step < 1)
        {
            _step += 0.05f * Time.deltaTime;
            _speed += 0.2f * Time.deltaTime;
            _stepX -= 0.006f * Time.deltaTime;
            mh_road[0].Translate(Vector3.down * _speed * Time.deltaTime);
            mh_road[1].Translate(Vector3.down * _speed * Time.deltaTime);

            // These lines use indexes 0 to 6, so each marker array needs at least seven entries.
            mh_polosaLeft[0].localPosition = new Vector3(mh_polosaLeft[0].localPosition.x + _stepX, mh_polosaLeft[0].localPosition.y, 0);
            mh_polosaLeft[1].localPosition = new Vector3(mh_polosaLeft[1].localPosition.x + _stepX, mh_polosaLeft[1].localPosition.y, 0);
            mh_polosaLeft[2].localPosition = new Vector3(mh_polosaLeft[2].localPosition.x + _stepX, mh_polosaLeft[2].localPosition.y, 0);
            mh_polosaLeft[3].localPosition = new Vector3(mh_polosaLeft[3].localPosition.x + _stepX, mh_polosaLeft[3].localPosition.y, 0);
            mh_polosaLeft[4].localPosition = new Vector3(mh_polosaLeft[4].localPosition.x + _stepX, mh_polosaLeft[4].localPosition.y, 0);
            mh_polosaLeft[5].localPosition = new Vector3(mh_polosaLeft[5].localPosition.x + _stepX, mh_polosaLeft[5].localPosition.y, 0);
            mh_polosaLeft[6].localPosition = new Vector3(mh_polosaLeft[6].localPosition.x + _stepX, mh_polosaLeft[6].localPosition.y, 0);

            mh_polosaRight[0].localPosition = new Vector3(mh_polosaRight[0].localPosition.x + _stepX, mh_polosaRight[0].localPosition.y, 0);
            mh_polosaRight[1].localPosition = new Vector3(mh_polosaRight[1].localPosition.x + _stepX, mh_polosaRight[1].localPosition.y, 0);
            mh_polosaRight[2].localPosition = new Vector3(mh_polosaRight[2].localPosition.x + _stepX, mh_polosaRight[2].localPosition.y, 0);
            mh_polosaRight[3].localPosition = new Vector3(mh_polosaRight[3].localPosition.x + _stepX, mh_polosaRight[3].localPosition.y, 0);
            mh_polosaRight[4].localPosition = new Vector3(mh_polosaRight[4].localPosition.x + _stepX, mh_polosaRight[4].localPosition.y, 0);
            mh_polosaRight[5].localPosition = new Vector3(mh_polosaRight[5].localPosition.x + _stepX, mh_polosaRight[5].localPosition.y, 0);
            mh_polosaRight[6].localPosition = new Vector3(mh_polosaRight[6].localPosition.x + _stepX, mh_polosaRight[6].localPosition.y, 0);

            for(int i =0; i < mh_polosaLeft.Length; i++)
            {
                // A left marker past -2.3 in world x goes back to (0.497, 0.96, 9.95). Right
                // markers use +2.3 as the limit and -0.497 as the x.
                if (mh_polosaLeft[i].position.x < -2.3f)
                    mh_polosaLeft[i].position = new Vector3(0.497f, 0.96f, 9.95f);
            }

            for(int i =0; i < mh_polosaRight.Length; i++)
            {
                if (mh_polosaRight[i].position.x > 2.3f)
                    mh_polosaRight[i].position = new Vector3(-0.497f, 0.96f, 9.95f);
            }
            yield return null;
        }
    }
}
