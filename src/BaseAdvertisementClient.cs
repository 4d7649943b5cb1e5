/*
 * Base for ad clients, with no-op Request, Show, Hide and Destroy methods for subclasses to
 * override, plus a random gate for showing ads.
 */
using UnityEngine;

using System;

public abstract class BaseAdvertisementClient
{
    const float SHOW_CAP_VALUE = 0.25f; // 広告を表示する割合
    public virtual void Request( )
    {

    }
    public virtual void Show( )
    {

    }
    public virtual void Hide( )
    {
    }
    public virtual void Destroy( )
    {

    }
    /// <summary>
    /// Random.value lies in [0, 1], so this returns true on about a quarter of calls; the
    /// comparison with 0.25 is inclusive.
    /// </summary>
    public bool EnableShowByShowCap()
    {
        float value = UnityEngine.Random.value;
        if ( value <= SHOW_CAP_VALUE  )
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
