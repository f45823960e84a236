/*
 * Setting pausing to true turns off simulation on every simulated Rigidbody2D on this object or
 * below it and records those bodies; setting it to false turns only those back on and clears the
 * list. Bodies that were already off stay off, destroyed ones are skipped, and setting the same
 * value twice does nothing, so the list is never filled twice.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 子オブジェクトの物理挙動をまとめて止める。解除すると止めたときの状態から動き出す
/// </summary>
public class Pausable : MonoBehaviour
{
    private bool isPausing;
    private List<Rigidbody2D> pausedBodies = new List<Rigidbody2D>();

    public bool pausing
    {
        get { return isPausing; }
        set
        {
            if (isPausing == value)
            {
                return;
            }
            isPausing = value;
            if (isPausing)
            {
                foreach (Rigidbody2D body in GetComponentsInChildren<Rigidbody2D>())
                {
                    if (body.simulated)
                    {
                        body.simulated = false;
                        pausedBodies.Add(body);
                    }
                }
            }
            else
            {
                foreach (Rigidbody2D body in pausedBodies)
                {
                    if (body != null)
                    {
                        body.simulated = true;
                    }
                }
                pausedBodies.Clear();
            }
        }
    }
}
