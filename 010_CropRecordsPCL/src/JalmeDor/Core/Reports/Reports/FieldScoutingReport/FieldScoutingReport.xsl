<?xml version="1.0" encoding="utf-8"?>
<!-- The Field Scouting Report in its plainest form: the title, then each value of the report data on a line
     of its own, under the name of the element that holds it. Image paths are not printed. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:fo="http://www.w3.org/1999/XSL/Format">
  <xsl:output method="xml" indent="yes"/>

  <xsl:template match="/">
    <fo:root>
      <fo:layout-master-set>
        <fo:simple-page-master master-name="page" page-width="8.5in" page-height="11in" margin="0.5in">
          <fo:region-body/>
        </fo:simple-page-master>
      </fo:layout-master-set>
      <fo:page-sequence master-reference="page">
        <fo:flow flow-name="xsl-region-body" font-family="Helvetica" font-size="9pt">
          <fo:block font-size="14pt" font-weight="bold">Field Scouting Report</fo:block>
          <xsl:apply-templates select="/*/*"/>
        </fo:flow>
      </fo:page-sequence>
    </fo:root>
  </xsl:template>

  <xsl:template match="*[*]">
    <fo:block space-before="4pt" font-weight="bold"><xsl:value-of select="local-name()"/></fo:block>
    <xsl:apply-templates select="*"/>
  </xsl:template>

  <xsl:template match="*[not(*)][normalize-space()]">
    <fo:block><xsl:value-of select="local-name()"/>: <xsl:value-of select="."/></fo:block>
  </xsl:template>

  <xsl:template match="*"/>

  <xsl:template match="*[substring(local-name(), string-length(local-name()) - 3) = 'Path' or substring(local-name(), string-length(local-name()) - 3) = 'Logo' or substring(local-name(), string-length(local-name()) - 5) = 'Source']" priority="1"/>
</xsl:stylesheet>
