using UnityEngine;

/// <summary>
/// A monster's timed buffs. The int value of a BuffsType is the buffID the interface uses;
/// activation, every frame's time left and deactivation are reported through
/// GameInterfaceDelegates.
/// </summary>
public class Buffs
{
    public enum BuffsType
    {
        Immortal,
        Stregthening,
        SpeedWithSpeeder,
        TakeDamage,
        Deceleration,
        Double_dna
    }

    public const int MAX_COUNT_BUFFS = 6;

    // Speed factor while the Deceleration buff is on.
    private const float DecelerationCoef = 0.5f;

    private Monster _owner;
    private float[] _timeLeft = new float[MAX_COUNT_BUFFS];
    private float[] _duration = new float[MAX_COUNT_BUFFS];

    public Buffs(Monster owner)
    {
        _owner = owner;
    }

    /// <summary>
    /// Starts the buff for duration seconds, or restarts it if it is already on.
    /// </summary>
    public void ActivateBuff(BuffsType buff, float duration)
    {
        int id = (int)buff;
        _timeLeft[id] = duration;
        _duration[id] = duration;
        GameInterfaceDelegates.OnBuffActivated(_owner, id);
    }

    public void DeActivateBuff(BuffsType buff)
    {
        int id = (int)buff;
        if (_timeLeft[id] <= 0)
        {
            return;
        }
        EndBuff(id);
    }

    private void EndBuff(int id)
    {
        _timeLeft[id] = 0;
        GameInterfaceDelegates.OnBuffDeactivated(_owner, id);
    }

    public void DeActivateAllBuffs()
    {
        for (int i = 0; i < MAX_COUNT_BUFFS; i++)
        {
            DeActivateBuff((BuffsType)i);
        }
    }

    public bool IsBuffActive(int buff)
    {
        return _timeLeft[buff] > 0;
    }

    public bool IsBuffActive(BuffsType buff)
    {
        return IsBuffActive((int)buff);
    }

    public float GetSpeedScaleFactor()
    {
        if (IsBuffActive(BuffsType.Deceleration))
        {
            return DecelerationCoef;
        }
        return 1f;
    }

    /// <summary>
    /// Counts the active buffs down; called every frame by the monster.
    /// </summary>
    public void Update()
    {
        for (int i = 0; i < MAX_COUNT_BUFFS; i++)
        {
            if (_timeLeft[i] <= 0)
            {
                continue;
            }
            _timeLeft[i] -= Time.deltaTime;
            if (_timeLeft[i] <= 0)
            {
                EndBuff(i);
            }
            else
            {
                GameInterfaceDelegates.OnBuffUpdateTime(_owner, i, _timeLeft[i], _duration[i]);
            }
        }
    }
}
