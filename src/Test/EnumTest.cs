using System;
using UnityEngine;
namespace Test
{
    public class EnumTest : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {
            // Here Type refers to a type resolved in this namespace with a member named to, not
            // System.Type.
            Debug.Log(Type.to.ToString());
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
