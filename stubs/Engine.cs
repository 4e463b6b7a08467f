// Stand-in for the Unity engine's player loop: the scene's objects, the frame and the work done at
// its end. The host builds scenes, presses keys and calls Frame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class Engine
{
    public static readonly List<GameObject> objects = new();
    internal static readonly List<GameObject> destroyed = new();
    private static readonly List<Routine> routines = new();

    internal class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator steps;
        private float resumeAt;

        // Runs to the next yield and waits there for the scaled seconds it asks.
        public void Step()
        {
            routines.Remove(this);
            if (steps.MoveNext())
            {
                resumeAt = Time.time + (steps.Current is WaitForSeconds wait ? wait.seconds : 0);
                routines.Add(this);
            }
        }

        // A routine ends with its object's activity.
        public void Resume()
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                routines.Remove(this);
            }
            else if (Time.time >= resumeAt)
            {
                Step();
            }
        }
    }

    // Keeps an object out of the scene, to be copied by Instantiate.
    public static GameObject Prefab(GameObject prefab)
    {
        Remove(prefab);
        return prefab;
    }

    // One frame of the given length: starts, updates, coroutines, then destroys and scene loads.
    public static void Frame(float seconds)
    {
        Time.deltaTime = seconds * Time.timeScale;
        Time.time += Time.deltaTime;
        foreach (MonoBehaviour script in Scripts().Where(s => !s.started))
        {
            script.started = true;
            script.Call("Start", null);
        }
        foreach (MonoBehaviour script in Scripts().Where(s => s.started))
        {
            script.Call("Update", null);
        }
        routines.ToList().ForEach(routine => routine.Resume());
        Input.down.Clear();
        foreach (GameObject gone in destroyed)
        {
            gone.transform.parent = null;
            Remove(gone);
        }
        destroyed.Clear();
        if (SceneManager.pending != null)
        {
            string scene = SceneManager.pending;
            SceneManager.pending = null;
            objects.Clear();
            routines.Clear();
            SceneManager.scenes[scene]();
        }
    }

    // The scripts of active objects, each looked at only when its turn comes.
    private static IEnumerable<MonoBehaviour> Scripts()
    {
        return objects.ToList().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>().ToList());
    }

    private static void Remove(GameObject gone)
    {
        objects.Remove(gone);
        foreach (Transform child in gone.transform)
        {
            Remove(child.gameObject);
        }
    }
}
