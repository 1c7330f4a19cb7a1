/*
 * Lazily creates one shared instance of a class that has a parameterless constructor. The second
 * null check inside the lock stops two simultaneous first calls from creating two objects.
 */
using UnityEngine;

using System;

public class Single<T> where T : class,new()
{

    static T m_instance;
    private static readonly object m_lock = new object();

    public static T Instance
    {
        get
        {
            if (m_instance == null)
            {
                lock (m_lock)
                {
                    if (m_instance == null)
                        m_instance = Activator.CreateInstance<T>();
                }

            }

            return m_instance;
        }
    }

}
