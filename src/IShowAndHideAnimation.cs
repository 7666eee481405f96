using System.Collections;
using PathologicalGames;

/// <summary>
/// A decoration's own show and hide animations; the spawners run them as coroutines.
/// </summary>
public interface IShowAndHideAnimation
{
    /// <summary>
    /// Plays the appearance after the delay.
    /// </summary>
    IEnumerator Show(float delay, SpawnPool pool = null);

    /// <summary>
    /// Puts the object in its shown state at once, for objects spawned out of view.
    /// </summary>
    void Common();

    /// <summary>
    /// Plays the disappearance after the delay; with destroy the object then goes back to the pool.
    /// </summary>
    IEnumerator Hide(float delay, SpawnPool pool, bool destroy = false);
}
