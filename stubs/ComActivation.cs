/*
 * Stand-in of COM activation and dispatch for machines without COM (Mono on Linux).
 * Install() patches, with Harmony:
 * - Type.GetTypeFromProgID: a ProgID resolves to the loaded class that carries that [ProgId];
 *   an unknown one gives null, or a COMException where throwOnError is true, as COM does.
 * - Marshal.GetActiveObject: the running stand-in of that ProgID, or a COMException when none runs.
 * - Marshal.ReleaseComObject: for a stand-in it answers 0, as COM does for a last reference.
 *   At process exit Mono finalizes every object left, the detours that hold these patches among
 *   them, in no set order, and a detour undoes its patch when it is finalized; a finalizer's
 *   release of a stand-in after that would throw. So Install() also runs the pending finalizers on
 *   ProcessExit, while the patches still hold, and then keeps the detours from being finalized.
 * - Type.InvokeMember on a stand-in (a ComObject): the late-bound call goes through Dispatch, as
 *   IDispatch does on a real COM object, where a property may take arguments and a property and a
 *   method of one name are both reached with GetProperty or InvokeMethod.
 * Unregister(progId) takes a ProgID off the registry, as on a machine where the program is not
 * installed; Register puts it back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using HarmonyLib;

namespace Stubs
{
    /// <summary>Base of every stand-in object that the library reaches by late binding.</summary>
    public abstract class ComObject
    {
    }

    public static class ComActivation
    {
        private const int ClassNotRegistered = unchecked((int)0x80040154);
        private const int OperationUnavailable = unchecked((int)0x800401E3);
        private static readonly object sync = new object();
        private static readonly HashSet<string> unregistered = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, object> running = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private static bool installed;

        public static void Install()
        {
            lock (sync)
            {
                if (installed) return;
                var harmony = new Harmony("stubs.comactivation");
                var self = typeof(ComActivation);
                harmony.Patch(typeof(Type).GetMethod("GetTypeFromProgID", new[] { typeof(string) }),
                    prefix: new HarmonyMethod(self.GetMethod(nameof(FromProgId), BindingFlags.NonPublic | BindingFlags.Static)));
                harmony.Patch(typeof(Type).GetMethod("GetTypeFromProgID", new[] { typeof(string), typeof(bool) }),
                    prefix: new HarmonyMethod(self.GetMethod(nameof(FromProgIdThrowing), BindingFlags.NonPublic | BindingFlags.Static)));
                harmony.Patch(typeof(Marshal).GetMethod("GetActiveObject", new[] { typeof(string) }),
                    prefix: new HarmonyMethod(self.GetMethod(nameof(ActiveObject), BindingFlags.NonPublic | BindingFlags.Static)));
                harmony.Patch(typeof(Marshal).GetMethod("ReleaseComObject", new[] { typeof(object) }),
                    prefix: new HarmonyMethod(self.GetMethod(nameof(Release), BindingFlags.NonPublic | BindingFlags.Static)));
                var invoke = typeof(int).GetType().GetMethod("InvokeMember", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, null,
                    new[] { typeof(string), typeof(BindingFlags), typeof(Binder), typeof(object), typeof(object[]), typeof(ParameterModifier[]), typeof(CultureInfo), typeof(string[]) }, null);
                harmony.Patch(invoke, prefix: new HarmonyMethod(self.GetMethod(nameof(InvokeMember), BindingFlags.NonPublic | BindingFlags.Static)));
                AppDomain.CurrentDomain.ProcessExit += (sender, e) =>
                {
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    foreach (var detour in ((IDictionary)AccessTools.Field(AccessTools.TypeByName("HarmonyLib.PatchTools"), "detours").GetValue(null)).Values)
                        KeepFromFinalizing(detour, 2);
                };
                installed = true;
            }
        }

        /// <summary>Keeps an object, and what its fields hold down to the given depth, from being finalized.</summary>
        private static void KeepFromFinalizing(object o, int depth)
        {
            if (o == null || depth < 0) return;
            GC.SuppressFinalize(o);
            for (var type = o.GetType(); type != null; type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!field.FieldType.IsValueType) KeepFromFinalizing(field.GetValue(o), depth - 1);
        }

        public static void Unregister(string progId)
        {
            lock (sync) unregistered.Add(progId);
        }

        public static void Register(string progId)
        {
            lock (sync) unregistered.Remove(progId);
        }

        /// <summary>Called by a stand-in when it starts, so that GetActiveObject finds it.</summary>
        public static void Started(string progId, object instance)
        {
            lock (sync) running[progId] = instance;
        }

        /// <summary>Called by a stand-in when it quits.</summary>
        public static void Stopped(string progId, object instance)
        {
            lock (sync)
            {
                object current;
                if (running.TryGetValue(progId, out current) && current == instance) running.Remove(progId);
            }
        }

        public static Type Resolve(string progId)
        {
            lock (sync)
                if (progId == null || unregistered.Contains(progId)) return null;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var type in types)
                {
                    var attribute = (ProgIdAttribute)Attribute.GetCustomAttribute(type, typeof(ProgIdAttribute), false);
                    if (attribute != null && string.Equals(attribute.Value, progId, StringComparison.OrdinalIgnoreCase))
                        return type;
                }
            }
            return null;
        }

        private static bool FromProgId(string progID, ref Type __result)
        {
            __result = Resolve(progID);
            return false;
        }

        private static bool FromProgIdThrowing(string progID, bool throwOnError, ref Type __result)
        {
            __result = Resolve(progID);
            if (__result == null && throwOnError)
                throw new COMException("Class not registered: " + progID, ClassNotRegistered);
            return false;
        }

        private static bool ActiveObject(string progID, ref object __result)
        {
            lock (sync)
            {
                if (Resolve(progID) != null && running.TryGetValue(progID, out __result)) return false;
            }
            throw new COMException("Operation unavailable", OperationUnavailable);
        }

        private static bool Release(object o, ref int __result)
        {
            if (!(o is ComObject)) return true;
            __result = 0;
            return false;
        }

        private static bool InvokeMember(string name, BindingFlags bindingFlags, object target, object[] providedArgs, ref object __result)
        {
            var stand = target as ComObject;
            if (stand == null) return true;
            __result = Dispatch(stand, name, bindingFlags, providedArgs ?? new object[0]);
            return false;
        }

        /// <summary>
        /// Calls the member of that name whose parameters take the arguments: for a property set
        /// the last argument is the value. An exception from the member comes wrapped in a
        /// TargetInvocationException, and a member that is not there gives MissingMemberException.
        /// </summary>
        public static object Dispatch(object target, string name, BindingFlags flags, object[] args)
        {
            var type = target.GetType();
            const BindingFlags lookup = BindingFlags.Public | BindingFlags.Instance;
            bool set = (flags & (BindingFlags.SetProperty | BindingFlags.PutDispProperty)) != 0;
            var candidates = new List<MethodInfo>();
            foreach (var property in type.GetProperties(lookup).Where(p => p.Name == name))
            {
                var accessor = set ? property.GetSetMethod() : property.GetGetMethod();
                if (accessor != null) candidates.Add(accessor);
            }
            if (!set)
                candidates.AddRange(type.GetMethods(lookup).Where(m => m.Name == name && !m.IsSpecialName));
            foreach (bool strict in new[] { true, false })
                foreach (var method in candidates.OrderBy(m => m.GetParameters().Length))
                {
                    var call = Fit(method.GetParameters(), args, strict);
                    if (call != null) return method.Invoke(target, call);
                }
            throw new MissingMemberException(type.Name, name);
        }

        private static object[] Fit(ParameterInfo[] parameters, object[] args, bool strict)
        {
            bool hasParams = parameters.Length > 0 && parameters[parameters.Length - 1].IsDefined(typeof(ParamArrayAttribute), false);
            if (hasParams)
            {
                int fixedCount = parameters.Length - 1;
                if (args.Length < fixedCount) return null;
                var head = Fit(parameters.Take(fixedCount).ToArray(), args.Take(fixedCount).ToArray(), strict);
                if (head == null) return null;
                var rest = args.Skip(fixedCount).ToArray();
                return head.Concat(new object[] { rest }).ToArray();
            }
            if (parameters.Length != args.Length) return null;
            var call = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                var wanted = parameters[i].ParameterType;
                var arg = args[i] == Missing.Value && !parameters[i].HasDefaultValue ? null : args[i];
                if (arg == null || wanted.IsInstanceOfType(arg)) { call[i] = arg; continue; }
                if (strict || wanted.IsEnum || !(arg is IConvertible) || !typeof(IConvertible).IsAssignableFrom(wanted)) return null;
                try { call[i] = Convert.ChangeType(arg, wanted, CultureInfo.InvariantCulture); }
                catch (Exception) { return null; }
            }
            return call;
        }
    }
}
