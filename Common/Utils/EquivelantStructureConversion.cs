/*
 * Builds a TOutput and copies each public property of the input's runtime type into the output
 * property with the same name, skipping names the output lacks.
 */
using System;
using System.Reflection;

namespace Common.Utils
{
    public static class EquivelantStructureConversion<TInput, TOutput>
        where TInput : class
        where TOutput : new()
    {
        public static TOutput Convert(TInput input)
        {
            // The output is held as object, so a value-type TOutput is boxed once and every
            // SetValue changes that same copy.
            object output = (default(TOutput) != null) ? default(TOutput) : new TOutput();
            foreach (PropertyInfo iInfo in input.GetType().GetProperties())
            {
                PropertyInfo oInfo = output.GetType().GetProperty(iInfo.Name);
                if (oInfo != null)
                {
                    object val = iInfo.GetValue(input, null);
                    oInfo.SetValue(output, val, null);
                }
            }
            return (TOutput)output;
        }
    }
}
