/*
 * Exposes one inspector-assigned object reference, versionFile, and has no behavior of its own.
 */
using System;
using UnityEngine;

public class APKDependencies : MonoBehaviour {

	public UnityEngine.Object versionFile = null;
}
