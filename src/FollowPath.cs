using UnityEngine;

/// <summary>
/// The type of BoyEnemyScript.m_follow_path; nothing calls a member of it.
/// </summary>
public class FollowPath : MonoBehaviour {
}
