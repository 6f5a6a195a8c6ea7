/*
 * Sorts user_plant entries: any plant whose isArray differs from PLANT_STUTAS_NOMRAL comes first,
 * then the higher plantLevel, then the lower plantId.
 */
using System.Collections.Generic;

// 精灵列表排序：上阵的在前，再按等级从高到低，同等级按plantId
public class UserPlantComparer : IComparer<user_plant>
{
    public int Compare(user_plant x, user_plant y)
    {
        bool xInArray = x.plantInfo.isArray != user_plant.PLANT_STUTAS_NOMRAL;
        bool yInArray = y.plantInfo.isArray != user_plant.PLANT_STUTAS_NOMRAL;
        if (xInArray != yInArray)
        {
            return xInArray ? -1 : 1;
        }
        if (x.plantInfo.plantLevel != y.plantInfo.plantLevel)
        {
            // The arguments are swapped to sort levels in descending order, so level 10 comes
            // before level 3.
            return y.plantInfo.plantLevel.CompareTo(x.plantInfo.plantLevel);
        }
        return x.plantInfo.plantId.CompareTo(y.plantInfo.plantId);
    }
}
