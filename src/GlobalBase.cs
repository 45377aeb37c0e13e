/*
 * Holds level-wide values shared by other scripts on one lazily created object. These include
 * arrow placement state, sheep totals, energy gained and spent, camera target data and a list of
 * boss-destructible units. It also offers distance helpers over one, two or three coordinates, and
 * a switch for the renderers under a transform.
 */
using System.Collections.Generic;
using UnityEngine;

public class GlobalBase : MonoBehaviour
{
    #region Приватные переменные

    private static GlobalBase _instance;        
    
    public int arrowCost = 0; // цена текущей стрелы
    public int arrowClickInX = 0; // позиция клика по карте
    public int arrowClickInZ = 0; // позиция клика по карте
    public Vector3 arrowVectorClickIn = new Vector3(); // позиция клика по карте        
    public bool arrowClickIn = false; // кликнули по карте 
    public bool arrowAllRemove = false; // удалятся все стрелы           

    public Transform CameraGoToSheep;
    public Vector3 CameraGoToSheepStartPos;

    public int SheepsCount = 0; //кол-во овец всего    
    public int SheepCountRemove = 0; //кол-во овец убраных без очков

    public int SheepCountFinishh = 0; //кол-во овец финишировавшых   
    public bool sheepInFinish = false;

    public int EnergyPointsAmount = 0; // кол-во энегрии которая была получена с овец
    public int EnergyPointsAmountTake = 0; // кол-во энегрии которая была использована
    #endregion

    public List<IBossDestructions> listUnitDestructions = new List<IBossDestructions>();

    #region 1. Работа с глобальными переменными

    /// <summary>
    /// Created on first access. The object is not kept across scene loads, so after a load the
    /// destroyed one compares equal to null and a fresh object with default values is made.
    /// </summary>
    public static GlobalBase instance {
        get {
            if (_instance == null) {
                _instance = new GameObject("GlobalBase").AddComponent<GlobalBase>();
            }
            return _instance;
        }
    }

    #endregion

    #region 2. Функции Unity

    void Awake()
    {
        useGUILayout = false;
    }

    #endregion

    #region 3. Дистация между объектами

    // расчитываем дистанцию между врагом и башней
    private static Vector3 v1 = new Vector3();
    /// <summary>
    /// v1 and v2 are scratch vectors shared by the coordinate overloads. Each call overwrites all
    /// three components before measuring.
    /// </summary>
    private static Vector3 v2 = new Vector3();
    public static float Distance (float x1, float y1, float z1, float x2, float y2, float z2)
    {
        v1.x = x1;
        v1.y = y1;
        v1.z = z1;

        v2.x = x2;
        v2.y = y2;
        v2.z = z2;

        return Vector3.Distance(v1, v2);
    }

    /// <summary>
    /// Planar distance in x and y with z forced to zero; for example, (0,0) to (3,4) gives 5.
    /// </summary>
    public static float Distance(float x1, float y1, float x2, float y2)
    {
        v1.x = x1;
        v1.y = y1;
        v1.z = 0;

        v2.x = x2;
        v2.y = y2;
        v2.z = 0;

        return Vector3.Distance(v1, v2);
    }

    /// <summary>
    /// Absolute difference of the two values; for example, 2 and -3 give 5.
    /// </summary>
    public static float Distance(float x1, float x2)
    {
        v1.x = x1;
        v1.y = 0;
        v1.z = 0;

        v2.x = x2;
        v2.y = 0;
        v2.z = 0;

        return Vector3.Distance(v1, v2);
    }

    /// <summary>
    /// The parameters hide the static scratch vectors of the same names, so those are left
    /// untouched here.
    /// </summary>
    public static float Distance(Vector3 v1, Vector3 v2)
    {
        return Vector3.Distance(v1,v2);   
    }

    #endregion

    #region 4. Отображения объектов и их скриптов

    /// <summary>
    /// Iterating a Transform visits only its direct children. The transform's own renderer and
    /// deeper descendants keep their state, and children without a renderer are skipped.
    /// </summary>
    public static void ShowObject(Transform trans, bool show)
    {
        foreach (Transform child in trans)
        {
            if (child.renderer != null)
            {
                child.renderer.enabled = show;
            }
        }
    }

    #endregion 
}
