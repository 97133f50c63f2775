/*
 * Projectile that uses the inherited flight and removal behaviour unchanged.
 */
using UnityEngine;

public class Arrow : Bulletv1
{
}
