using UnityEngine;

public class bl_MMCompass : MonoBehaviour
{
    public static bl_MMCompass instance;
    public Transform Target;                //Target that will use as base of driection.
    [Space(7)]
    public RectTransform CompassRoot;       //Root where all grades are located.
    public RectTransform North;             //Transform of North
    public RectTransform South;             //Transform of South
    public RectTransform East;              //Transform of East
    public RectTransform West;              //Transform of West
    int Opposite;
    public int Grade;                       //Grade that this are looking at the moment
    Transform Truck;
    Transform Tractor;
    Transform Combiner;


    void Start()
    {
        instance = this;
        if (GameObject.Find("Truck") != null)
        {
            Truck = GameObject.Find("Truck").GetComponent<Transform>();
        }
        if (GameObject.Find("Tractor") != null)
        {
            Tractor = GameObject.Find("Tractor").GetComponent<Transform>();
        }
        if (GameObject.Find("Combiner1") != null)
        {
            Combiner = GameObject.Find("Combiner1").GetComponent<Transform>();
        }
        // Tractor is the default target until ChangeTarget runs; it stays null if no Tractor
        // object exists.
        Target = Tractor;
    }

    public void ChangeTarget()
    {
        // An unset or unmatched Vehicle value leaves the current Target in place.
        if (PlayerPrefs.GetString("Vehicle") == "Combiner")
        {
            Target = Combiner;
        } else if (PlayerPrefs.GetString("Vehicle") == "Tractor")
        {
            Target = Tractor;
        } else if (PlayerPrefs.GetString("Vehicle") == "Truck")
        {
            Target = Truck;
        }
    }

    private Transform t;
    Transform m_Transform
    {
        get
        {
            if (t == null)
            { t = GetComponent<Transform>(); }
            return t;
        }
    }

    void Update()
    {
        if (Target != null)
        {
            // The int cast truncates, so a heading of 359.7 counts as 359.
            Opposite = (int)Mathf.Abs(Target.eulerAngles.y);
        }
        else
        {
            Opposite = (int)Mathf.Abs(m_Transform.eulerAngles.y); // El grado opuesto al Target entendiendo como orientación el de 0 grados.
        }
        if (Opposite > 360)    //Comprobarmos que el Opposite (opuesto) no es mayor a 360 (rotación total) para ajustarlo.
        { Opposite = Opposite % 360; }

        // Markers move 2 units per degree and the half-width terms cancel: at heading 90, North
        // sits at -180 and East at 0.
        Grade = Opposite;      //El grado a donde esta mirando el Target.
        // Grade spans -179 to 180 so North wraps around zero, e.g. 270 becomes -90; South and West
        // use Opposite instead.
        if (Grade > 180) //Comprobamos si a diferencia de 0 el Target esta rotado a la derecha o izquierda.
        { Grade = Grade - 360; } //Si esta rotado a la derecha entonces tenemos que restar 360 (rotación total) para ajustar a la izquierda.

        // North
        North.anchoredPosition = new Vector2(CompassRoot.sizeDelta.x * 0.5f - Grade * 2 - CompassRoot.sizeDelta.x * 0.5f, 0);

        // South
        South.anchoredPosition = new Vector2(CompassRoot.sizeDelta.x * 0.5f - Opposite * 2 + 360 - CompassRoot.sizeDelta.x * 0.5f, 0);

        // East
        East.anchoredPosition = new Vector2(CompassRoot.sizeDelta.x * 0.5f - Grade * 2 + 180 - CompassRoot.sizeDelta.x * 0.5f, 0);

        // West
        West.anchoredPosition = new Vector2(CompassRoot.sizeDelta.x * 0.5f - Opposite * 2 + 540 - CompassRoot.sizeDelta.x * 0.5f, 0);
    }
}
