// Stand-in for Invector: the amount of damage a hit deals.
namespace Invector.EventSystems
{
    [System.Serializable]
    public class vDamage
    {
        public int damageValue;
    }
}
