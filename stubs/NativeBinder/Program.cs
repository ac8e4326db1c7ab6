// Build step for the stand-in firmware, not the board's: .NET runs no InternalCall outside its core
// library, so each InternalCall member of the built assembly (args[0]) gets a body that calls the
// member of the same name in BoardFirmware.<its class> of the stand-in board (args[1]).
using System;
using System.IO;
using System.Linq;
using Mono.Cecil;
using Mono.Cecil.Cil;

DefaultAssemblyResolver resolver = new DefaultAssemblyResolver();
resolver.AddSearchDirectory(Path.GetDirectoryName(Path.GetFullPath(args[1])));
ReaderParameters parameters = new ReaderParameters { ReadWrite = true, ReadSymbols = true, AssemblyResolver = resolver };
using ModuleDefinition board = ModuleDefinition.ReadModule(args[1]);
using ModuleDefinition module = ModuleDefinition.ReadModule(args[0], parameters);

MethodDefinition[] natives = module.Types.SelectMany(type => type.Methods).Where(method => method.IsInternalCall).ToArray();
foreach (MethodDefinition method in natives)
{
    TypeDefinition firmware = board.GetType("BoardFirmware." + method.DeclaringType.Name);
    MethodDefinition target = firmware.Methods.Single(candidate => candidate.Name == method.Name);
    method.IsInternalCall = false;
    method.Body = new MethodBody(method);
    ILProcessor il = method.Body.GetILProcessor();
    foreach (ParameterDefinition parameter in method.Parameters)
    {
        il.Emit(OpCodes.Ldarg, parameter);
    }
    il.Emit(OpCodes.Call, module.ImportReference(target));
    il.Emit(OpCodes.Ret);
}
if (natives.Length > 0)
{
    module.Write(new WriterParameters { WriteSymbols = true });
    Console.WriteLine("NativeBinder: " + natives.Length + " natives of " + args[0] + " bound to the stand-in firmware");
}
