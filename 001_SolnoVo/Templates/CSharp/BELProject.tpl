<Project Sdk="Microsoft.NET.Sdk">
  <PropertyGroup>
    <RootNamespace>{{ Project.Setting.RootNamespace }}.{{ Project.Setting.BELNamespace }}</RootNamespace>
    <AssemblyName>{{ Project.Setting.RootNamespace }}.{{ Project.Setting.BELNamespace }}</AssemblyName>
  </PropertyGroup>
</Project>
