/*
 * Runs in-scene checks of the achievement system and logs the outcome. Awake subscribes to the
 * global unlock and update events, builds two boolean and two progress achievements, wipes their
 * PlayerPrefs entries, registers them with Initialize and calls RunTest. Each check logs its own
 * success or error and returns a bool that RunTest folds into one verdict. The checks share the
 * four registered achievements, so later checks see what earlier ones changed.
 */
using UnityEngine;

public partial class LightGameAchievementsTest : MonoBehaviour
{
    void Awake ()
    {
        LightGameAchievements.AchievementUnlocked += HandleAchievementUnlocked;
        LightGameAchievements.AchievementUpdated += HandleAchievementUpdated;

        // The second argument marks the achievement secret, so a2 is the secret one; a3 and a4
        // unlock at a progress of 70.
        LightGameBooleanAchievement _a1 = new LightGameBooleanAchievement ("a1", false, "MainKey", "SubKey");
        LightGameBooleanAchievement _a2 = new LightGameBooleanAchievement ("a2", true, "MainKey", "SubKey");
        LightGameProgressAchievement _a3 = new LightGameProgressAchievement ("a3", false, 70, "MainKey", "SubKey");
        LightGameProgressAchievement _a4 = new LightGameProgressAchievement ("a4", false, 70, "MainKey", "SubKey");

        // Clear all playerprefs related to test achievements
        PlayerPrefs.DeleteKey (_a1.PlayerPrefsSavePath);
        // Without these deletes a past run's saved entries would remain; once deleted,
        // PlayerPrefs.GetInt falls back to 0, which LoadStatus reads as locked or zero progress.
        PlayerPrefs.DeleteKey (_a2.PlayerPrefsSavePath);
        PlayerPrefs.DeleteKey (_a3.PlayerPrefsSavePath);
        PlayerPrefs.DeleteKey (_a4.PlayerPrefsSavePath);

        // Load
        LightGameAchievements.Initialize (
            _a1,
            _a2,
            _a3,
            _a4
        );

        // Run Test
        RunTest ();
    }

    void HandleAchievementUpdated (LightGameAchievementBase achievement)
    {
        // Not implementing for tests
    }

    void HandleAchievementUnlocked (LightGameAchievementBase achievement)
    {
        // Not implementing for tests
    }

    /// <summary>
    /// Compound &amp;= on bools evaluates its right side even when _success is already false, so
    /// every check runs and logs after an earlier failure.
    /// </summary>
    void RunTest ()
    {
        bool _success = true;

        //--- Run tests
        
        _success &= TryTestLightGameAchievementIsWrongTypeException ();
        // Requesting a1 with the right type in these early checks doesn't alter it;
        // TryTestBoolean, run next, is what unlocks a1.
        _success &= TryTestLightGameAchievementNotFoundException ();
        _success &= TryTestBoolean ();
        // Runs on a3 and a4, which no earlier check touches, so both start from zero progress.
        _success &= TryTestProgress ();

        if (_success) {
            Debug.Log ("SUCCESS: All tests passed.");
        } else {
            Debug.LogError ("FAILED: A test failed. Please see the log for details.");
        }
    }

    /// <summary>
    /// a1 is registered as a boolean achievement, so asking for it as a progress achievement must
    /// raise the wrong-type exception and asking for it as a boolean must not.
    /// </summary>
    bool TryTestLightGameAchievementIsWrongTypeException ()
    {
        bool _isWrongTypeOnWrongType = TestThrows<LightGameAchievements.LightGameAchievementIsWrongTypeException> (() => {
            // Accessing with wrong type
            LightGameProgressAchievement _getWrongType = LightGameAchievements.GetAchievement<LightGameProgressAchievement> ("a1");
        });

        bool _isWrongTypeOnCorrectType = TestThrows<LightGameAchievements.LightGameAchievementIsWrongTypeException> (() => {
            // Accessing with the correct type
            LightGameBooleanAchievement _getCorrectType = LightGameAchievements.GetAchievement<LightGameBooleanAchievement> ("a1");
        });

        // Either wrong outcome fails the check; the correct-type case is only examined once the
        // wrong-type case threw.
        if (!_isWrongTypeOnWrongType) {
            Debug.LogError ("FAILED: LightGameAchievementIsWrongTypeException is not being thrown on incorrect type.");
            return false;
        } else if (_isWrongTypeOnCorrectType) {
            Debug.LogError ("FAILED: LightGameAchievementIsWrongTypeException is being thrown on correct type.");
            return false;
        }

        Debug.Log ("SUCCESS: LightGameAchievementIsWrongTypeException is being thrown at the correct times.");
        return true;
    }

    /// <summary>
    /// a0 is never registered, while a1 is, and both are requested with the matching boolean type
    /// so only a missing identifier can cause the exception.
    /// </summary>
    bool TryTestLightGameAchievementNotFoundException ()
    {
        bool _notFoundOnNonExist = TestThrows<LightGameAchievements.LightGameAchievementNotFoundException> (() => {
            LightGameBooleanAchievement _t = LightGameAchievements.GetAchievement<LightGameBooleanAchievement> ("a0");
        });
        
        bool _notFoundOnExists = TestThrows<LightGameAchievements.LightGameAchievementNotFoundException> (() => {
            LightGameBooleanAchievement _t = LightGameAchievements.GetAchievement<LightGameBooleanAchievement> ("a1");
        });

        if (!_notFoundOnNonExist) {
            Debug.LogError ("FAILED: LightGameAchievementNotFoundException is not being thrown when the achievement does not exist.");
            return false;
        } else if (_notFoundOnExists) {
            Debug.LogError ("FAILED: LightGameAchievementNotFoundException is being thrown when the achievement actually exists.");
            return false;
        }

        Debug.Log ("SUCCESS: LightGameAchievementNotFoundException is being thrown at the correct times.");
        return true;
    }

    /// <summary>
    /// Unlock raises events synchronously, so the captured flags can be checked right after the
    /// call: a1's must be set, a2's must stay false because only a1 was unlocked.
    /// </summary>
    bool TryTestBoolean ()
    {
        //--- Firstly, getting all the achievements ready

        // Getting a1 ready for test inside, along with a notification for that event
        bool _a1Unlocked = false;
        LightGameBooleanAchievement _a1 = LightGameAchievements.GetAchievement<LightGameBooleanAchievement> ("a1");
        // The lambda captures the local _a1Unlocked, so the handler's assignment is visible to
        // this method after Unlock returns.
        _a1.Unlocked += (LightGameAchievementBase achievement) => {
            _a1Unlocked = true;
        };

        // Getting a2 ready for test outside of this test, along with a notification for the event
        bool _a2Unlocked = false;
        LightGameBooleanAchievement _a2 = LightGameAchievements.GetAchievement<LightGameBooleanAchievement> ("a2");
        // a2 is never unlocked in this check, so its handler running would show an event raised
        // for an achievement that wasn't unlocked.
        _a2.Unlocked += (LightGameAchievementBase achievement) => {
            // This event should never fire and will only be set to true when it's called
            _a2Unlocked = true;
        };

        //--- Do the test on notifications firing off
        _a1.Unlock ();

        if (!_a1Unlocked) {
            Debug.LogError ("FAILED: Boolean achievement was not unlocked correctly.");
            return false;
        } else if (_a2Unlocked) {
            Debug.LogError ("FAILED: Boolean achievement was unlocked at the wrong time.");
            return false;
        }
        
        Debug.Log ("SUCCESS: Boolean achievement unlocking is working correctly.");
        return true;
    }

    /// <summary>
    /// With a target of 70, adding 69 leaves IsUnlocked false since 69 &lt; 70; adding 1 makes 70
    /// &gt;= 70 true while wasUnlocked was false, so Unlocked fires exactly then.
    /// </summary>
    bool TryTestProgress ()
    {
        //--- Test 1 - Test that progressive achievements unlock at the correct times
        bool _a3Unlocked = false;
        LightGameProgressAchievement _a3 = LightGameAchievements.GetAchievement<LightGameProgressAchievement> ("a3");
        _a3.Unlocked += (LightGameAchievementBase achievement) => {
            _a3Unlocked = true;
        };

        // Should not unlock just yet
        _a3.AddProgress (69);

        // Checked before the extra point is added; the flag must still be false at 69 of 70.
        if (_a3Unlocked) {
            Debug.LogError ("FAILED: Progressive achievements are being unlocked too soon.");
            return false;
        }

        // Should unlock right after I add 1 extra
        _a3.AddProgress (1);

        if (!_a3Unlocked) {
            Debug.LogError ("FAILED: Progressive achievements are not being unlocked when target is exactly reached.");
            return false;
        }

        //--- Test 2 - Test progressive achievements update their visible variables
        int _a4Progress = 0;
        float _a4Progress01 = 0f;
        LightGameProgressAchievement _a4 = LightGameAchievements.GetAchievement<LightGameProgressAchievement> ("a4");
        // AddProgress changes CurrentProgress before raising Updated, so the handler copies the
        // new values into these locals.
        _a4.Updated += (LightGameAchievementBase achievement) => {
            _a4Progress = _a4.CurrentProgress;
            _a4Progress01 = _a4.CurrentProgress01;
        };

        // Add some progress, then check
        _a4.AddProgress (60);

        if(_a4Progress != 60) {
            Debug.LogError ("FAILED: Progressive achievements' progress is not correctly being updated.");
            return false;
        } else if(_a4Progress01 != (60f/70f)) {
            Debug.LogError ("FAILED: Progressive achievements progress01 is not being correctly calculated.");
            return false;
        }

        // Overshooting - Add some more to go above, then check
        _a4.AddProgress (999);

        // 60 plus 999 gives 1059, a ratio near 15.1 of the 70 target, which Clamp01 must cap at 1.
        if(_a4Progress01 > 1f) {
            Debug.LogError ("FAILED: Progress is incorrectly being reported as greater than 1.0f.");
            return false;
        }

        Debug.Log ("SUCCESS: Progressive achievements are working correctly.");
        return true;
    }

    bool TryTestSaveAndLoad ()
    {
        // Doing these on a1 and a3, which were unlocked in the here and just achieved the desired progress in the previous tests

        // Get a reference to an older variant
        LightGameBooleanAchievement _a1 = LightGameAchievements.GetAchievement<LightGameBooleanAchievement> ("a1");
        _a1.Unlock ();
        
        LightGameProgressAchievement _a3 = LightGameAchievements.GetAchievement<LightGameProgressAchievement> ("a3");
        _a3.AddProgress (20);

        // Unload everything
        LightGameBooleanAchievement _newBooleanAchievement = new LightGameBooleanAchievement ("a1", false, "MainKey", "SubKey");
        LightGameProgressAchievement _newProgressAchievement = new LightGameProgressAchievement ("a3", false, 70, "MainKey", "SubKey");
    
        LightGameAchievements.Initialize (
            _newBooleanAchievement,
            _newProgressAchievement
        );

        // Check the newly-made achievements
        LightGameBooleanAchievement _loadedA1 = LightGameAchievements.GetAchievement<LightGameBooleanAchievement> ("a1");
        LightGameProgressAchievement _loadedA3 = LightGameAchievements.GetAchievement<LightGameProgressAchievement> ("a3");

        if (!_loadedA1.IsUnlocked) {
            Debug.LogError ("FAILED: Boolean achievement load failed.");
            return false;
        } else if (_loadedA3.CurrentProgress != 20) {
            Debug.LogError ("FAILED: Progress achievement load failed.");
            return false;
        }

        Debug.Log ("SUCCESS: Saving and loading is working correctly.");
        return true;
    }
}
