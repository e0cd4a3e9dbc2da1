using UnityEngine;


namespace Landfall.TABS
{
    //
    //When its weapon hits, the unit that holds the weapon blinks onto the target
    //
    public class BlinkDagger : AttackEffect
    {
        public override void DoEffect(Transform target)
        {
            // Moves the topmost parent, the holding unit, not only the weapon.
            transform.root.position = target.position;
        }
    }
}
