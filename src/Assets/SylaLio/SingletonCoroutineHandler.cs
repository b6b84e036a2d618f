/*
 * Declares no members of its own; it only gives the generic Singleton base a concrete type under
 * this name.
 */
using UnityEngine;

namespace SylaLio
{
    public class SingletonCoroutineHandler : Singleton<SingletonCoroutineHandler>
    {

    }
}
