/*
 * Counts an offer down every frame and shows the time left as a short label. When the time runs
 * out, it hides the gift offer and then itself. Update subtracts the frame time from Timer and
 * passes the rounded-up whole seconds to IntToTime, which builds a string of at most two nonzero
 * units.
 */
using UnityEngine;
using UnityEngine.UI;

public class OfferTimer : MonoBehaviour {

    public float Timer;
    public Text timerField;


	void Start () {
		
	}

    void Update()
    {
        // Once Timer is zero or below, the else branch hides the gift through the shared
        // BaseSceneManager instance and then deactivates this object, so Update stops running.
        if(Timer > 0)
        {
            Timer -= Time.deltaTime;
            // Rounding up means 0.3 seconds left still shows "1s" rather than an empty label.
            timerField.text = IntToTime(Mathf.CeilToInt(Timer), true, true);
        } else
        {
            BaseSceneManager.instance.OfferGift.SetActive(false);
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Emits units from largest to smallest, skips zero units and stops after two. For example,
    /// 3725 gives "1h " and leaves 125, then "2m " and returns "1h 2m " with no seconds. An input
    /// below 1 returns an empty string.
    /// </summary>
    public string IntToTime(int t, bool INCLUDE_DAYS, bool INCLUDE_HOURS)
    {
        int _time = t;
        int _sets = 0;
        string _timeFormat = string.Empty;
        if (INCLUDE_DAYS == true)
        {
            if (_time / 86400 >= 1)
            {
                _timeFormat = _timeFormat + (_time / 86400).ToString() + "d ";
                _time = _time - ((_time / 86400) * (3600 * 24));
                _sets += 1;
            }
        }
        if (INCLUDE_HOURS == true)
        {
            if (_time / 3600 >= 1)
            {
                _timeFormat = _timeFormat + (_time / 3600).ToString() + "h ";
                _time = _time - ((_time / 3600) * 3600);
                _sets += 1;
            }
        }
        if (_sets == 2)
        {
            return _timeFormat;
        }
        if (_time / 60 >= 1)
        {
            _timeFormat = _timeFormat + (_time / 60).ToString() + "m ";
            _time = _time - ((_time / 60) * 60);
            _sets += 1;
        }
        if (_sets == 2)
        {
            return _timeFormat;
        }
        if (_time >= 1)
        {
            _timeFormat = _timeFormat + (_time).ToString() + "s";
        }
        return _timeFormat;
    }

}
