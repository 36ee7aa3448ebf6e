using UnityEngine;
using System.Collections.Generic;
using System.Linq;



public class AnimationUtils
{

    private const float defaultInstanceDepth = -50;

    //Moving things

    //http://forum.unity3d.com/threads/percentage-of-travel-of-distance-traveled-regardless-of-speed.83578/
    //Cf : Renvoie la position 
    public static Vector3 percentOfDistance(Vector3 origin, Vector3 destination, float percent)
    {

        Vector3 vec = origin - destination;

        return origin - vec * percent;
    }

		public static float percentByDistance(Vector3 origin, Vector3 destination, float distance)
		{
			return distance / Vector3.Distance(origin, destination);
		}


    //Utilitaire Numérique

 

    public static int? roundToIntCondition(CoroutineParam coParam, float valeur)
    {

        if ((coParam & CoroutineParam.FLOOR) == CoroutineParam.FLOOR)
        {
           return Mathf.FloorToInt(valeur); 
        }
        else
        {
            if ((coParam & CoroutineParam.CEIL) == CoroutineParam.CEIL)
            {
                return Mathf.CeilToInt(valeur);
            }

        }

        return null;
    }


    public static RegionAnchorView findAnchorUnitWithType(UnitType unitType, Transform regionView)
    {

        foreach (Transform t in regionView)
        {

            RegionAnchorView regionAnchorView = t.gameObject.GetComponent<RegionAnchorView>();

            if (regionAnchorView == null)
                continue;

            if (regionAnchorView is RegionAnchorUnitView)
            {
                if ((regionAnchorView as RegionAnchorUnitView).getUnit() == null)
                    continue;
                if ((regionAnchorView as RegionAnchorUnitView).getUnit().type == unitType)
                {
                    return (regionAnchorView);
                }
            }
        }

        return null;
    }

    public static Order[] nonCancelledOrders(Order[] orders)
    {

        if (orders == null)
            return null;

        List<Order> orderslist = new List<Order>();

        foreach (Order order in orders)
        {
            if (order.enabled == true && order.canceled == false)
            {
                orderslist.Add(order);
            }
        }

        return orderslist.ToArray<Order>();
    }

    public static void TranslateWithSpecificDepth(GameObject obj, Vector3 position, float depth)
    {
        obj.transform.position = new Vector3(position.x, position.y, defaultInstanceDepth + depth);
    }

    //http://answers.unity3d.com/questions/323339/iterator-that-performs-a-function-every-x-seconds.html
    public static float getTickTime(float totalTime, float frequency,
    CoroutineParam coroutineParam = CoroutineParam.NULL)
    {
        //Combien de fois 
        // on calcul le ratio entre totalTime et frequency
        // frequency = Hz

        //On calcul le nombre de tique et son temps
        float click = (1f / (frequency * totalTime));

        // On teste si on a une dégresivité particulière
        int? tickCount = getTickCount(totalTime, frequency, coroutineParam);
        // si oui, on recalcul le temps du tick
        if (tickCount != null)
            click = 1f / (int) tickCount;

        return click;
    }

    //http://answers.unity3d.com/questions/323339/iterator-that-performs-a-function-every-x-seconds.html
    public static int? getTickCount(float totalTime, float frequency,
        CoroutineParam coroutineParam = CoroutineParam.NULL)
    {
        //Combien de fois 
        // on calcul le ratio entre totalTime et frequency
        // frequency = Hz

        //On calcul le nombre de tique et son temps
        int? nbTick = roundToIntCondition(coroutineParam, (frequency * totalTime));

        if (nbTick == null)
            nbTick = (int) (frequency * totalTime);

        return nbTick;
    }



}
