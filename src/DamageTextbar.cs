/*
 * Shows a damage number above an enemy as up to four digit sprites plus a sign object, floats it
 * upward and then hides it. showDamage sets each digit sprite and the start and end marks, then
 * places the number at the start. Update moves it toward the end mark and, on arrival, starts a
 * coroutine that hides every part one second later. The disabled flag, shared by showDamage and
 * Update, makes each arrival start that coroutine only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DamageTextbar : MonoBehaviour
{
    /// <summary>
    /// Digits 1 through 9 use indexes 0 to 8 and a zero digit uses index 9; every digit slot gets
    /// index 10 before a number is drawn.
    /// </summary>
    public Sprite[] sprites;
    public GameObject sign;
    public GameObject firstDigit;
    public GameObject secondDigit;
    public GameObject thirdDigit;
    public GameObject fourthDigit;
    /// <summary>
    /// idlePos and targetPos are marks that showDamage and hideDamage move around the enemy; the
    /// number starts at the first and travels to the second.
    /// </summary>
    public Transform idlePos;
    public Transform targetPos;
    public GameObject enemy;
    public int speed;
    /// <summary>
    /// True once the hide coroutine has been started for the current arrival at targetPos.
    /// </summary>
    bool disabled;
    Vector3 originPos;
    Vector3 originTarget;

    void Start()
        {
        // Start and hideDamage do the same reset: the marks go on the enemy and 32 units above it,
        // keeping this object's z; every digit gets index 10; all parts are hidden.
        idlePos.position = new Vector3(enemy.transform.position.x, enemy.transform.position.y, transform.position.z);
        targetPos.position = new Vector3(enemy.transform.position.x, enemy.transform.position.y + 32, transform.position.z);
        firstDigit.GetComponent<SpriteRenderer>().sprite = sprites[10];
        secondDigit.GetComponent<SpriteRenderer>().sprite = sprites[10];
        thirdDigit.GetComponent<SpriteRenderer>().sprite = sprites[10];
        fourthDigit.GetComponent<SpriteRenderer>().sprite = sprites[10];
        sign.active = false;
        firstDigit.active = false;
        secondDigit.active = false;
        thirdDigit.active = false;
        fourthDigit.active = false;
        }

    /// <summary>
    /// Neither this object nor disabled is changed, so Update glides the hidden number toward the
    /// repositioned target.
    /// </summary>
    public void hideDamage()
        {
        idlePos.position = new Vector3(enemy.transform.position.x, enemy.transform.position.y, transform.position.z);
        targetPos.position = new Vector3(enemy.transform.position.x, enemy.transform.position.y + 32, transform.position.z);
        firstDigit.GetComponent<SpriteRenderer>().sprite = sprites[10];
        secondDigit.GetComponent<SpriteRenderer>().sprite = sprites[10];
        thirdDigit.GetComponent<SpriteRenderer>().sprite = sprites[10];
        fourthDigit.GetComponent<SpriteRenderer>().sprite = sprites[10];
        sign.active = false;
        firstDigit.active = false;
        secondDigit.active = false;
        thirdDigit.active = false;
        fourthDigit.active = false;
        }

    public void showDamage(int damage)
        {
        idlePos.position = originPos;
        targetPos.position = originTarget;
        firstDigit.GetComponent<SpriteRenderer>().sprite = sprites[10];
        secondDigit.GetComponent<SpriteRenderer>().sprite = sprites[10];
        thirdDigit.GetComponent<SpriteRenderer>().sprite = sprites[10];
        fourthDigit.GetComponent<SpriteRenderer>().sprite = sprites[10];
        // Values 1 to 9 pick sprites[damage - 1]; zero and negative values are turned into 10 and
        // show index 9.
        if (damage < 10)
            {
            if (damage > 0)
                {
                firstDigit.GetComponent<SpriteRenderer>().sprite = sprites[damage - 1];
                }
            else if (damage < 1)
                {
                damage = 10;
                firstDigit.GetComponent<SpriteRenderer>().sprite = sprites[damage - 1];
                }

            // The x shift depends on the digit count: +9 for one, +6 for two, +3 for three and 0
            // for four, so shorter numbers sit 3 units further right per missing digit.
            idlePos.position = new Vector3(enemy.transform.position.x + 9, enemy.transform.position.y, transform.position.z);
            targetPos.position = new Vector3(enemy.transform.position.x + 9, enemy.transform.position.y + 32, transform.position.z);
            }
        else if (damage > 9 && damage < 100)
            {
            // Example 47: second_digit is 7 and first_digit is (47 - 7) / 10 = 4, giving
            // sprites[3] and sprites[6]; for 50 the zero becomes 10 and shows index 9.
            int second_digit = damage % 10;
            int first_digit = ((damage % 100) - second_digit) / 10;
            if (second_digit == 0)
                {
                second_digit = 10;
                }

            firstDigit.GetComponent<SpriteRenderer>().sprite = sprites[first_digit - 1];
            secondDigit.GetComponent<SpriteRenderer>().sprite = sprites[second_digit - 1];
            idlePos.position = new Vector3(enemy.transform.position.x + 6, enemy.transform.position.y, transform.position.z);
            targetPos.position = new Vector3(enemy.transform.position.x + 6, enemy.transform.position.y + 32, transform.position.z);
            }
        else if (damage > 99 && damage < 1000)
            {
            // Example 357: third is 7, second is (57 - 7) / 10 = 5, first is (357 - 12) / 100 = 3
            // by integer division. The zero remapping below must come after this, because
            // first_digit uses the raw digits.
            int third_digit = damage % 10;
            int second_digit = ((damage % 100) - third_digit) / 10;
            int first_digit = ((damage % 1000) - (second_digit + third_digit)) / 100;
            if (third_digit == 0)
                {
                third_digit = 10;
                }

            if (second_digit == 0)
                {
                second_digit = 10;
                }

            firstDigit.GetComponent<SpriteRenderer>().sprite = sprites[first_digit - 1];
            secondDigit.GetComponent<SpriteRenderer>().sprite = sprites[second_digit - 1];
            thirdDigit.GetComponent<SpriteRenderer>().sprite = sprites[third_digit - 1];
            idlePos.position = new Vector3(enemy.transform.position.x + 3, enemy.transform.position.y, transform.position.z);
            targetPos.position = new Vector3(enemy.transform.position.x + 3, enemy.transform.position.y + 32, transform.position.z);
            }
        else if (damage > 999 && damage < 10000)
            {
            // Example 1024: fourth is 4, third is 2, second is (24 - 6) / 100 = 0 and becomes 10
            // below, and first is 1024 / 1000 = 1.
            int fourth_digit = damage % 10;
            int third_digit = ((damage % 100) - fourth_digit) / 10;
            int second_digit = ((damage % 1000) - (third_digit + fourth_digit)) / 100;
            int first_digit = (damage % 10000) / 1000;
            if (fourth_digit == 0)
                {
                fourth_digit = 10;
                }

            if (third_digit == 0)
                {
                third_digit = 10;
                }

            if (second_digit == 0)
                {
                second_digit = 10;
                }

            firstDigit.GetComponent<SpriteRenderer>().sprite = sprites[first_digit - 1];
            secondDigit.GetComponent<SpriteRenderer>().sprite = sprites[second_digit - 1];
            thirdDigit.GetComponent<SpriteRenderer>().sprite = sprites[third_digit - 1];
            fourthDigit.GetComponent<SpriteRenderer>().sprite = sprites[fourth_digit - 1];
            idlePos.position = new Vector3(enemy.transform.position.x, enemy.transform.position.y, transform.position.z);
            targetPos.position = new Vector3(enemy.transform.position.x, enemy.transform.position.y + 32, transform.position.z);
            }

        // The number jumps to the start mark, and Update then moves it from there.
        transform.position = idlePos.position;
        // All parts are shown, including slots the number doesn't fill, which keep the index-10
        // sprite.
        sign.active = true;
        firstDigit.active = true;
        secondDigit.active = true;
        thirdDigit.active = true;
        fourthDigit.active = true;
        // The last number's pending hide is stopped, and clearing the flag lets Update schedule a
        // fresh hide once the number reaches its target again.
        StopAllCoroutines();
        disabled = false;
        }

    /// <summary>
    /// Waits one second, then hides the sign and all four digits; showDamage stops it if a new
    /// number comes first.
    /// </summary>
    IEnumerator disableDigits()
        {
        yield return new WaitForSeconds(1);
        sign.active = false;
        firstDigit.active = false;
        secondDigit.active = false;
        thirdDigit.active = false;
        fourthDigit.active = false;
        }

    void Update()
        {
        if (transform.position != targetPos.position)
            {
            transform.position = Vector3.MoveTowards(transform.position, targetPos.position, speed * Time.deltaTime);
            }
        else
            {
            // Without this flag, every frame spent at the target would schedule another hide.
            if (!disabled)
                {
                disabled = true;
                StartCoroutine(disableDigits());
                }

            }
        }
}
