using System;
using UnityEngine;
using P31RestKit;

/// <summary>
/// <para>Obsolete and replaced by <see cref="TallenorFlashInfo"/>.</para>
/// </summary>
[Obsolete("Use TallenorFlashInfo instead")]
public class TallenorRandomEvent
{}
