/*
 * Stores the first launch time in UTC, once; later launches leave it unchanged.
 */
using UnityEngine;

public class FirstLoginRecorder : MonoBehaviour {
	public Services services;

    void Awake(){
        var stats = services.GetService<StatsData>();
        if( stats.firstLogin == null ){
            stats.firstLogin = System.DateTime.UtcNow;
        }
    }
}
