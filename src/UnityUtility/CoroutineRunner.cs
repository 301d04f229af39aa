using UnityEngine;

namespace UnityUtility
{
	/** Sometimes it's necessary to run a coroutine from a script that is NOT a MonoBehaviour. For example: a singleton 
	 * that was instantiated automatically due to calling a static method.
	 * 
	 * In this case, we can simply use the `CoroutineRunner`.
	 * 
	 * <b>Note</b>: Only use this if your calling script is NOT a MonoBehaviour. Otherwise, standard practice is to use the
	 * `StartCoroutine` method, like so:
	 * <code>
	 * void AMonoBehaviourMethod () {
	 *   StartCoroutine( RoutineToRun () );
	 * }
	 * </code>
	 */
	public class CoroutineRunner : SingletonMonoBehaviour<CoroutineRunner>
	{
	}
}
