using System;
using UnityEngine;

public partial class LightGameAchievementsTest : MonoBehaviour
{
    /// <summary>
    /// True only when the action throws a TException; any other exception, or none, gives false.
    /// </summary>
    bool TestThrows<TException> (Action action) where TException : Exception
    {
        try {
            action ();
        } catch (TException) {
            return true;
        } catch (Exception) {
        }
        return false;
    }
}
