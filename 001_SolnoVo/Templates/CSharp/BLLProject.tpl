<Project Sdk="Microsoft.NET.Sdk">
  <PropertyGroup>
    <RootNamespace>{{ Project.Setting.RootNamespace }}.{{ Project.Setting.BLLNamespace }}</RootNamespace>
    <AssemblyName>{{ Project.Setting.RootNamespace }}.{{ Project.Setting.BLLNamespace }}</AssemblyName>
  </PropertyGroup>
  <ItemGroup>
    <ProjectReference Include="..\{{ Project.Setting.BELNamespace }}\{{ Project.Setting.BELNamespace }}.csproj" />
    <ProjectReference Include="..\{{ Project.Setting.DALNamespace }}\{{ Project.Setting.DALNamespace }}.csproj" />
  </ItemGroup>
</Project>
