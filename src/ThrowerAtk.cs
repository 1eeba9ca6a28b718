/*
 * Each time the component is enabled, launches one lobbed projectile at the first enemy in the
 * linked Peathrower's range. Its velocity comes from that enemy's collider centre, the distance
 * and gravity; it is stored on the Peathrower, and the target is passed to the projectile.
 */
using UnityEngine;

public class ThrowerAtk : MonoBehaviour
{
    public GameObject zidan;
    public GameObject shoot;
    public Peathrower peathrower;
    private void OnEnable()
    {
        GameObject bullet = Instantiate(zidan, shoot.transform.position, Quaternion.identity);
        Rigidbody2D rb = bullet.GetComponent<Rigidbody2D>();
        // This reads index 0, so enemiesInRange must hold at least one entry when the component is
        // enabled.
        Collider2D col = peathrower.enemiesInRange[0].GetComponent<Collider2D>();
        if (col == null)
        {
            Destroy(gameObject);
            return;
        }
        Vector3 targetCenter = col.bounds.center;
        ///角度
        Vector2 directionToTarget = targetCenter - shoot.transform.position;
        float angle = Mathf.Atan2(directionToTarget.y, directionToTarget.x);
        // Atan2 gives radians, so a target within about 1 radian of straight ahead is remapped.
        // For a target level with the shoot point, Atan2 gives 0, Mathf.Sign(0) is 1, and angle
        // becomes 91.
        if (Mathf.Abs(angle) < 1f && angle <= 0f)
        {
            angle = 1f * Mathf.Sign(angle);
            angle = 90f + angle;
        }
        else if (Mathf.Abs(angle) < 1f && angle > 0f)
        {
            angle = 1f * Mathf.Sign(angle);
            angle = 90f - angle;
        }
        /// g速度公式
        float distance = Vector2.Distance(targetCenter, shoot.transform.position);
        float heightDifference = Mathf.Abs(targetCenter.y - shoot.transform.position.y);
        float maxHeightDifference = 0.5f;
        float adjustedHeightDifference = Mathf.Min(heightDifference, maxHeightDifference);
        float speed = Mathf.Sqrt((distance * Physics2D.gravity.magnitude) / Mathf.Abs(Mathf.Sin(2 * angle)));
        peathrower.velocity = new Vector2(Mathf.Cos(angle / 2) * (speed - 1), Mathf.Sin(angle / 2) * (speed - adjustedHeightDifference));
        rb.velocity = new Vector2(peathrower.velocity.x, peathrower.velocity.y);
        bullet.GetComponent<Peascodbullet>().SetTarget(col.transform, targetCenter);
        if (peathrower.enemiesInRange[0] == null)
        {
            Destroy(gameObject);
        }

    }

}
