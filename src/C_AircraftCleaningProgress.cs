/*
 * Drives a bar by scaling mh_transValue on X, in one of two modes chosen by f_SetMaxValue:
 * turn-based mode accumulates through f_AddValue, absolute mode takes values through f_SetValue,
 * and a call of the other kind changes nothing. Both report true once the scale reaches 1, and
 * f_Deactive shrinks it back to 0.
 */
using UnityEngine;

public class C_AircraftCleaningProgress : MonoBehaviour
{
    [SerializeField]
    Transform mh_transValue;
    float m_valueMax;
    float m_valueCur;
    bool m_isTurnBased;

    public void f_SetMaxValue(float _valueMax, bool _TurnBased)
    {
        m_isTurnBased = _TurnBased;
        m_valueMax = _valueMax;
        m_valueCur = 0f;
        mh_transValue.localScale = new Vector3(m_valueCur, 1f, 1f);
    }
    public bool f_AddValue(float _valueTurn)
    {
        if (m_isTurnBased)
        {
            m_valueCur += _valueTurn;
            // The ratio divides by m_valueMax, so f_SetMaxValue must run first with a nonzero
            // maximum.
            mh_transValue.localScale = new Vector3(m_valueCur / m_valueMax, 1f, 1f);
        }
        else
        {
        }

        return mh_transValue.localScale.x < 1f ? false : true;
    }
    public bool  f_SetValue(float _valueTurn)
    {
        if (m_isTurnBased)
        {
        }
        else
        {
            m_valueCur = _valueTurn;
            mh_transValue.localScale = new Vector3(m_valueCur / m_valueMax, 1f, 1f);
        }

        return mh_transValue.localScale.x < 1f ? false : true;
    }
    public bool f_Deactive()
    {
        // Shrinks by 2.33 per second, so a full bar empties in about 0.43 s; below zero it clamps
        // to 0 and returns true.
        mh_transValue.localScale = new Vector3(mh_transValue.localScale.x - Time.deltaTime * 2.33f, 1f, 1f);
        if (mh_transValue.localScale.x < 0f)
        {
            mh_transValue.localScale = new Vector3(0f, 1f, 1f);
            return true;
        }
        return false;
    }
}
