/*
 * Holds the data of a single wagon form as a data contract built on BoxBaseLight. Each private
 * field marked DataMember is what gets serialized, and the public properties only read and write
 * those fields with no checks. Both oversize objects start as new instances, but the container
 * list stays null until a caller assigns one.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TMCalcExtended
{
     /// <summary>
     /// Serialized member names come from the field names, not the property names, so renaming a
     /// field changes the stored form.
     /// </summary>
     [DataContract]
     // внутренний класс для работы с бланком вагона
     internal class WagonLight : BoxBaseLight
     {
          [DataMember]
          OversizeLight _wagonOversize = new OversizeLight();
          [DataMember]
          private int _axis;
          [DataMember]
          private int _escortCount;
          [DataMember]
          private KeyValuePair<string, int> _substitution;
          [DataMember]
          // вес снаряжения
          private float _equipmentWeight;
          [DataMember]
          OversizeLight _equipOversize = new OversizeLight();
          [DataMember]
          // назначение вагона
          private KeyValuePair<string, int> _purposeWagonUsing;
          [DataMember]
          private List<ContainerLight> _containers;
          [DataMember]
          private bool _wagonAdditional;


          public int Axis
          {
               get { return _axis; }
               set { _axis = value; }
          }


          public int EscortCount
          {
               get { return _escortCount; }
               set { _escortCount = value; }
          }


          public KeyValuePair<string, int> Substitution
          {
               get { return _substitution; }
               set { _substitution = value; }
          }


          public OversizeLight WagonOversize
          {
               get { return _wagonOversize; }
               set { _wagonOversize = value; }
          }


          public float EquipmentWeight
          {
               get { return _equipmentWeight; }
               set { _equipmentWeight = value; }
          }


          public OversizeLight EquipOversize
          {
               get { return _equipOversize; }
               set { _equipOversize = value; }
          }


          public KeyValuePair<string, int> PurposeWagonUsing
          {
               get { return _purposeWagonUsing; }
               set { _purposeWagonUsing = value; }
          }


          public bool WagonAdditional
          {
               get { return _wagonAdditional; }
               set { _wagonAdditional = value; }
          }


          public List<ContainerLight> Containers
          {
               get { return _containers; }
               set { _containers = value; }
          }


          /// <summary>
          /// This sets nothing itself; the oversize fields get their instances from their
          /// initializers.
          /// </summary>
          public WagonLight()
          {
          }
     }
}
