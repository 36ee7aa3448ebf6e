using System;
using UnityEngine;

/// <summary>
/// <para>Replaced by <see cref="TallenorFlashInfoManager"/>.</para>
/// </summary>
[Obsolete("Use TallenorFlashInfoManager instead")]
public class TallenorRandomEventManager : MonoSingleton<TallenorRandomEventManager>
{}
