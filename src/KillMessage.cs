/*
 * Empty message type; handlers act on its type alone.
 */
using UnityEngine;

public class KillMessage {}
