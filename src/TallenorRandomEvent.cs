using System;
using UnityEngine;

/// <summary>
/// <para>Obsolete and replaced by <see cref="TallenorFlashInfo"/>.</para>
/// </summary>
[Obsolete("Use TallenorFlashInfo instead")]
public class TallenorRandomEvent
{}
