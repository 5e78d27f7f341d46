<Project Sdk="Microsoft.NET.Sdk">
  <PropertyGroup>
    <RootNamespace>{{ Project.Setting.RootNamespace }}.{{ Project.Setting.DALNamespace }}</RootNamespace>
    <AssemblyName>{{ Project.Setting.RootNamespace }}.{{ Project.Setting.DALNamespace }}</AssemblyName>
  </PropertyGroup>
  <ItemGroup>
    <Reference Include="System.Configuration" />
    <ProjectReference Include="..\{{ Project.Setting.BELNamespace }}\{{ Project.Setting.BELNamespace }}.csproj" />
  </ItemGroup>
</Project>
