/*
 * Builds a typed getter delegate for a named public property or field of ObjectType. A property is
 * tried first and bound to its public get method. Otherwise a field is read through a dynamic
 * method that loads the argument, loads the field and returns it. A missing member, or a property
 * with no public getter, throws.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;

namespace QUADETOR.Types
{
    public class TypeUtility<ObjectType>
    {
        public delegate MemberType MemberGetDelegate<MemberType>(ObjectType obj);

        public static MemberGetDelegate<MemberType> GetMemberGetDelegate<MemberType>(string memberName)
        {
            Type type = typeof(ObjectType);
            PropertyInfo pi = type.GetProperty(memberName);
            FieldInfo fi = type.GetField(memberName);

            if (pi != null)
            {
                // Property found
                MethodInfo getter = pi.GetGetMethod();
                if (getter != null)
                    // Public Getter for the Property found
                    return (MemberGetDelegate<MemberType>)Delegate.CreateDelegate(typeof(MemberGetDelegate<MemberType>), getter);
                else
                    // Public Getter for the Property NOT found
                    throw new Exception(String.Format("Property: '{0}' of Type: '{1}' does not have a Public Get accessor", memberName, type.Name));
            }

            if (fi != null)
            {
                // Field found
                DynamicMethod getterMethod = new DynamicMethod("Get" + memberName, typeof(MemberType), new Type[] { type }, type);
                ILGenerator gen = getterMethod.GetILGenerator();

                gen.Emit(OpCodes.Ldarg_0);
                gen.Emit(OpCodes.Ldfld, fi);
                gen.Emit(OpCodes.Ret);

                return (MemberGetDelegate<MemberType>)getterMethod.CreateDelegate(typeof(MemberGetDelegate<MemberType>));
            }

            // Neither Property nor Field, was found
            throw new Exception(String.Format("Member: '{0}' is not a Public Property or Field of Type: '{1}'", memberName, type.Name));

        }
    }
}
