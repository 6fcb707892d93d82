using UnityEngine;

public partial class SpawnEnemies : MonoBehaviour
{
    /// <summary>
    /// An enemy starts at one of the four side spawn points, picked at random, thrown upward and
    /// toward the middle: to the right from the left side, to the left from the right side.
    /// </summary>
    private void getEnemyPositionAndSpeed(out Vector2 a_position, out Vector2 a_speed)
    {
        a_speed = getRandomSpeed();

        switch (Random.Range(0, 4))
        {
            case 0:
                a_position = getTopLeftPosition();
                break;
            case 1:
                a_position = getBottomLeftPosition();
                break;
            case 2:
                a_position = getTopRightPosition();
                a_speed.x = -a_speed.x;
                break;
            default:
                a_position = getBottomRightPosition();
                a_speed.x = -a_speed.x;
                break;
        }
    }

    private void getPresentPositionAndSpeed(out Vector2 a_position, out Vector2 a_speed)
    {
        a_position = getMiddleTopPosition();
        a_speed = getRandomSpeed();
    }

    private Vector2 getRandomSpeed()
    {
        return new Vector2(Random.Range((float)m_min_speed_x, m_max_speed_x), Random.Range((float)m_min_speed_y, m_max_speed_y));
    }
}
