/*
 * Marks a bar of buttons that is not laid out as a table: its owner places each shown button
 * itself (GamePhaseCommands puts them on its position gizmos).
 */
using UnityEngine;

public class UITablePositioned : MonoBehaviour
{
}
